namespace Mandeldot
{
    partial class OptionsDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.widthLabel = new System.Windows.Forms.Label();
            this.widthTextBox = new System.Windows.Forms.TextBox();
            this.heightLabel = new System.Windows.Forms.Label();
            this.heightTextBox = new System.Windows.Forms.TextBox();
            this.iterationsLabel = new System.Windows.Forms.Label();
            this.iterationsTextBox = new System.Windows.Forms.TextBox();
            this.threadsLabel = new System.Windows.Forms.Label();
            this.threadsTextBox = new System.Windows.Forms.TextBox();
            this.colorOffsetLabel = new System.Windows.Forms.Label();
            this.colorOffsetTextBox = new System.Windows.Forms.TextBox();
            this.centeredCheckBox = new System.Windows.Forms.CheckBox();
            this.realLabel = new System.Windows.Forms.Label();
            this.realTextBox = new System.Windows.Forms.TextBox();
            this.imaginaryLabel = new System.Windows.Forms.Label();
            this.imaginaryTextBox = new System.Windows.Forms.TextBox();
            this.sideLabel = new System.Windows.Forms.Label();
            this.sideTextBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // widthLabel
            // 
            this.widthLabel.AutoSize = true;
            this.widthLabel.Location = new System.Drawing.Point(12, 15);
            this.widthLabel.Name = "widthLabel";
            this.widthLabel.Text = "Image width:";
            // 
            // widthTextBox
            // 
            this.widthTextBox.Location = new System.Drawing.Point(160, 12);
            this.widthTextBox.Name = "widthTextBox";
            this.widthTextBox.Size = new System.Drawing.Size(200, 22);
            this.widthTextBox.TabIndex = 0;
            // 
            // heightLabel
            // 
            this.heightLabel.AutoSize = true;
            this.heightLabel.Location = new System.Drawing.Point(12, 45);
            this.heightLabel.Name = "heightLabel";
            this.heightLabel.Text = "Image height:";
            // 
            // heightTextBox
            // 
            this.heightTextBox.Location = new System.Drawing.Point(160, 42);
            this.heightTextBox.Name = "heightTextBox";
            this.heightTextBox.Size = new System.Drawing.Size(200, 22);
            this.heightTextBox.TabIndex = 1;
            // 
            // iterationsLabel
            // 
            this.iterationsLabel.AutoSize = true;
            this.iterationsLabel.Location = new System.Drawing.Point(12, 75);
            this.iterationsLabel.Name = "iterationsLabel";
            this.iterationsLabel.Text = "Maximum iterations:";
            // 
            // iterationsTextBox
            // 
            this.iterationsTextBox.Location = new System.Drawing.Point(160, 72);
            this.iterationsTextBox.Name = "iterationsTextBox";
            this.iterationsTextBox.Size = new System.Drawing.Size(200, 22);
            this.iterationsTextBox.TabIndex = 2;
            // 
            // threadsLabel
            // 
            this.threadsLabel.AutoSize = true;
            this.threadsLabel.Location = new System.Drawing.Point(12, 105);
            this.threadsLabel.Name = "threadsLabel";
            this.threadsLabel.Text = "Threads:";
            // 
            // threadsTextBox
            // 
            this.threadsTextBox.Location = new System.Drawing.Point(160, 102);
            this.threadsTextBox.Name = "threadsTextBox";
            this.threadsTextBox.Size = new System.Drawing.Size(200, 22);
            this.threadsTextBox.TabIndex = 3;
            // 
            // colorOffsetLabel
            // 
            this.colorOffsetLabel.AutoSize = true;
            this.colorOffsetLabel.Location = new System.Drawing.Point(12, 135);
            this.colorOffsetLabel.Name = "colorOffsetLabel";
            this.colorOffsetLabel.Text = "Colour offset:";
            // 
            // colorOffsetTextBox
            // 
            this.colorOffsetTextBox.Location = new System.Drawing.Point(160, 132);
            this.colorOffsetTextBox.Name = "colorOffsetTextBox";
            this.colorOffsetTextBox.Size = new System.Drawing.Size(200, 22);
            this.colorOffsetTextBox.TabIndex = 4;
            // 
            // centeredCheckBox
            // 
            this.centeredCheckBox.AutoSize = true;
            this.centeredCheckBox.Location = new System.Drawing.Point(12, 164);
            this.centeredCheckBox.Name = "centeredCheckBox";
            this.centeredCheckBox.TabIndex = 5;
            this.centeredCheckBox.Text = "Centred bounds (centre and radius)";
            this.centeredCheckBox.CheckedChanged += new System.EventHandler(this.centeredCheckBox_CheckedChanged);
            // 
            // realLabel
            // 
            this.realLabel.AutoSize = true;
            this.realLabel.Location = new System.Drawing.Point(12, 195);
            this.realLabel.Name = "realLabel";
            this.realLabel.Text = "Real minimum:";
            // 
            // realTextBox
            // 
            this.realTextBox.Location = new System.Drawing.Point(160, 192);
            this.realTextBox.Name = "realTextBox";
            this.realTextBox.Size = new System.Drawing.Size(200, 22);
            this.realTextBox.TabIndex = 6;
            // 
            // imaginaryLabel
            // 
            this.imaginaryLabel.AutoSize = true;
            this.imaginaryLabel.Location = new System.Drawing.Point(12, 225);
            this.imaginaryLabel.Name = "imaginaryLabel";
            this.imaginaryLabel.Text = "Imaginary minimum:";
            // 
            // imaginaryTextBox
            // 
            this.imaginaryTextBox.Location = new System.Drawing.Point(160, 222);
            this.imaginaryTextBox.Name = "imaginaryTextBox";
            this.imaginaryTextBox.Size = new System.Drawing.Size(200, 22);
            this.imaginaryTextBox.TabIndex = 7;
            // 
            // sideLabel
            // 
            this.sideLabel.AutoSize = true;
            this.sideLabel.Location = new System.Drawing.Point(12, 255);
            this.sideLabel.Name = "sideLabel";
            this.sideLabel.Text = "Side:";
            // 
            // sideTextBox
            // 
            this.sideTextBox.Location = new System.Drawing.Point(160, 252);
            this.sideTextBox.Name = "sideTextBox";
            this.sideTextBox.Size = new System.Drawing.Size(200, 22);
            this.sideTextBox.TabIndex = 8;
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(204, 288);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 26);
            this.okButton.TabIndex = 9;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(285, 288);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 26);
            this.cancelButton.TabIndex = 10;
            this.cancelButton.Text = "Cancel";
            // 
            // OptionsDialog
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(374, 326);
            this.Controls.Add(this.widthLabel);
            this.Controls.Add(this.widthTextBox);
            this.Controls.Add(this.heightLabel);
            this.Controls.Add(this.heightTextBox);
            this.Controls.Add(this.iterationsLabel);
            this.Controls.Add(this.iterationsTextBox);
            this.Controls.Add(this.threadsLabel);
            this.Controls.Add(this.threadsTextBox);
            this.Controls.Add(this.colorOffsetLabel);
            this.Controls.Add(this.colorOffsetTextBox);
            this.Controls.Add(this.centeredCheckBox);
            this.Controls.Add(this.realLabel);
            this.Controls.Add(this.realTextBox);
            this.Controls.Add(this.imaginaryLabel);
            this.Controls.Add(this.imaginaryTextBox);
            this.Controls.Add(this.sideLabel);
            this.Controls.Add(this.sideTextBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionsDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Options";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label widthLabel;
        private System.Windows.Forms.TextBox widthTextBox;
        private System.Windows.Forms.Label heightLabel;
        private System.Windows.Forms.TextBox heightTextBox;
        private System.Windows.Forms.Label iterationsLabel;
        private System.Windows.Forms.TextBox iterationsTextBox;
        private System.Windows.Forms.Label threadsLabel;
        private System.Windows.Forms.TextBox threadsTextBox;
        private System.Windows.Forms.Label colorOffsetLabel;
        private System.Windows.Forms.TextBox colorOffsetTextBox;
        private System.Windows.Forms.CheckBox centeredCheckBox;
        private System.Windows.Forms.Label realLabel;
        private System.Windows.Forms.TextBox realTextBox;
        private System.Windows.Forms.Label imaginaryLabel;
        private System.Windows.Forms.TextBox imaginaryTextBox;
        private System.Windows.Forms.Label sideLabel;
        private System.Windows.Forms.TextBox sideTextBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
