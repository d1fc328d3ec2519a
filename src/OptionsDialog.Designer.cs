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
            this.widthNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.heightLabel = new System.Windows.Forms.Label();
            this.heightNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.iterationsLabel = new System.Windows.Forms.Label();
            this.iterationsNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.threadsLabel = new System.Windows.Forms.Label();
            this.threadsNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.colorOffsetLabel = new System.Windows.Forms.Label();
            this.colorOffsetNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.centeredCheckBox = new System.Windows.Forms.CheckBox();
            this.realLabel = new System.Windows.Forms.Label();
            this.realTextBox = new System.Windows.Forms.TextBox();
            this.imaginaryLabel = new System.Windows.Forms.Label();
            this.imaginaryTextBox = new System.Windows.Forms.TextBox();
            this.sideLabel = new System.Windows.Forms.Label();
            this.sideTextBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.widthNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.heightNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.iterationsNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.threadsNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorOffsetNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // widthLabel
            // 
            this.widthLabel.AutoSize = true;
            this.widthLabel.Location = new System.Drawing.Point(12, 15);
            this.widthLabel.Name = "widthLabel";
            this.widthLabel.Text = "Image width:";
            // 
            // widthNumericUpDown
            // 
            this.widthNumericUpDown.Location = new System.Drawing.Point(160, 12);
            this.widthNumericUpDown.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.widthNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.widthNumericUpDown.Name = "widthNumericUpDown";
            this.widthNumericUpDown.Size = new System.Drawing.Size(200, 22);
            this.widthNumericUpDown.TabIndex = 0;
            // 
            // heightLabel
            // 
            this.heightLabel.AutoSize = true;
            this.heightLabel.Location = new System.Drawing.Point(12, 45);
            this.heightLabel.Name = "heightLabel";
            this.heightLabel.Text = "Image height:";
            // 
            // heightNumericUpDown
            // 
            this.heightNumericUpDown.Location = new System.Drawing.Point(160, 42);
            this.heightNumericUpDown.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.heightNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.heightNumericUpDown.Name = "heightNumericUpDown";
            this.heightNumericUpDown.Size = new System.Drawing.Size(200, 22);
            this.heightNumericUpDown.TabIndex = 1;
            // 
            // iterationsLabel
            // 
            this.iterationsLabel.AutoSize = true;
            this.iterationsLabel.Location = new System.Drawing.Point(12, 75);
            this.iterationsLabel.Name = "iterationsLabel";
            this.iterationsLabel.Text = "Maximum iterations:";
            // 
            // iterationsNumericUpDown
            // 
            this.iterationsNumericUpDown.Location = new System.Drawing.Point(160, 72);
            this.iterationsNumericUpDown.Maximum = new decimal(new int[] { 2147483647, 0, 0, 0 });
            this.iterationsNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.iterationsNumericUpDown.Name = "iterationsNumericUpDown";
            this.iterationsNumericUpDown.Size = new System.Drawing.Size(200, 22);
            this.iterationsNumericUpDown.TabIndex = 2;
            // 
            // threadsLabel
            // 
            this.threadsLabel.AutoSize = true;
            this.threadsLabel.Location = new System.Drawing.Point(12, 105);
            this.threadsLabel.Name = "threadsLabel";
            this.threadsLabel.Text = "Threads:";
            // 
            // threadsNumericUpDown
            // 
            this.threadsNumericUpDown.Location = new System.Drawing.Point(160, 102);
            this.threadsNumericUpDown.Maximum = new decimal(new int[] { 1024, 0, 0, 0 });
            this.threadsNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.threadsNumericUpDown.Name = "threadsNumericUpDown";
            this.threadsNumericUpDown.Size = new System.Drawing.Size(200, 22);
            this.threadsNumericUpDown.TabIndex = 3;
            // 
            // colorOffsetLabel
            // 
            this.colorOffsetLabel.AutoSize = true;
            this.colorOffsetLabel.Location = new System.Drawing.Point(12, 135);
            this.colorOffsetLabel.Name = "colorOffsetLabel";
            this.colorOffsetLabel.Text = "Colour offset:";
            // 
            // colorOffsetNumericUpDown
            // 
            this.colorOffsetNumericUpDown.Location = new System.Drawing.Point(160, 132);
            this.colorOffsetNumericUpDown.Maximum = new decimal(new int[] { 2147483647, 0, 0, 0 });
            this.colorOffsetNumericUpDown.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.colorOffsetNumericUpDown.Name = "colorOffsetNumericUpDown";
            this.colorOffsetNumericUpDown.Size = new System.Drawing.Size(200, 22);
            this.colorOffsetNumericUpDown.TabIndex = 4;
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
            this.Controls.Add(this.widthNumericUpDown);
            this.Controls.Add(this.heightLabel);
            this.Controls.Add(this.heightNumericUpDown);
            this.Controls.Add(this.iterationsLabel);
            this.Controls.Add(this.iterationsNumericUpDown);
            this.Controls.Add(this.threadsLabel);
            this.Controls.Add(this.threadsNumericUpDown);
            this.Controls.Add(this.colorOffsetLabel);
            this.Controls.Add(this.colorOffsetNumericUpDown);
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
            ((System.ComponentModel.ISupportInitialize)(this.widthNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.heightNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.iterationsNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.threadsNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorOffsetNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label widthLabel;
        private System.Windows.Forms.NumericUpDown widthNumericUpDown;
        private System.Windows.Forms.Label heightLabel;
        private System.Windows.Forms.NumericUpDown heightNumericUpDown;
        private System.Windows.Forms.Label iterationsLabel;
        private System.Windows.Forms.NumericUpDown iterationsNumericUpDown;
        private System.Windows.Forms.Label threadsLabel;
        private System.Windows.Forms.NumericUpDown threadsNumericUpDown;
        private System.Windows.Forms.Label colorOffsetLabel;
        private System.Windows.Forms.NumericUpDown colorOffsetNumericUpDown;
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
