using System.ComponentModel;
using System.Windows.Forms;

using Keys = System.Windows.Forms.Keys;

namespace Mandeldot
{
    public partial class MandeldotForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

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
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.renderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cancelRenderingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.saveImageAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.undoZoomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomImageInToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomImageOutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dragModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fromCenterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fromCornerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.zoomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.customToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomViewInToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomViewOutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fitToWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.fitWindowToImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.showStatusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.drawPanel1 = new Mandeldot.MandeldotPanel();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.viewToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(182, 28);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.renderToolStripMenuItem,
            this.cancelRenderingToolStripMenuItem,
            this.toolStripSeparator7,
            this.saveImageAsToolStripMenuItem,
            this.toolStripSeparator1,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(44, 24);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // renderToolStripMenuItem
            // 
            this.renderToolStripMenuItem.Name = "renderToolStripMenuItem";
            this.renderToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
            this.renderToolStripMenuItem.Size = new System.Drawing.Size(232, 24);
            this.renderToolStripMenuItem.Text = "&Render";
            this.renderToolStripMenuItem.Click += new System.EventHandler(this.renderToolStripMenuItem_Click);
            // 
            // cancelRenderingToolStripMenuItem
            // 
            this.cancelRenderingToolStripMenuItem.Enabled = false;
            this.cancelRenderingToolStripMenuItem.Name = "cancelRenderingToolStripMenuItem";
            this.cancelRenderingToolStripMenuItem.Size = new System.Drawing.Size(232, 24);
            this.cancelRenderingToolStripMenuItem.Text = "&Cancel rendering";
            this.cancelRenderingToolStripMenuItem.Click += new System.EventHandler(this.cancelRenderingToolStripMenuItem_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(229, 6);
            // 
            // saveImageAsToolStripMenuItem
            // 
            this.saveImageAsToolStripMenuItem.Name = "saveImageAsToolStripMenuItem";
            this.saveImageAsToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.saveImageAsToolStripMenuItem.Size = new System.Drawing.Size(232, 24);
            this.saveImageAsToolStripMenuItem.Text = "&Save image as...";
            this.saveImageAsToolStripMenuItem.Click += new System.EventHandler(this.saveImageAsToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(229, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(232, 24);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator3,
            this.undoZoomToolStripMenuItem,
            this.zoomImageInToolStripMenuItem,
            this.zoomImageOutToolStripMenuItem,
            this.toolStripSeparator2,
            this.optionsToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(63, 24);
            this.toolsToolStripMenuItem.Text = "&Image";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(172, 6);
            // 
            // undoZoomToolStripMenuItem
            // 
            this.undoZoomToolStripMenuItem.Name = "undoZoomToolStripMenuItem";
            this.undoZoomToolStripMenuItem.Size = new System.Drawing.Size(175, 24);
            this.undoZoomToolStripMenuItem.Text = "&Previous zoom";
            this.undoZoomToolStripMenuItem.Click += new System.EventHandler(this.previousZoomToolStripMenuItem_Click);
            // 
            // zoomImageInToolStripMenuItem
            // 
            this.zoomImageInToolStripMenuItem.Name = "zoomImageInToolStripMenuItem";
            this.zoomImageInToolStripMenuItem.Size = new System.Drawing.Size(175, 24);
            this.zoomImageInToolStripMenuItem.Text = "Zoom &in 2x";
            this.zoomImageInToolStripMenuItem.Click += new System.EventHandler(this.zoomIn2xCtrlToolStripMenuItem_Click);
            // 
            // zoomImageOutToolStripMenuItem
            // 
            this.zoomImageOutToolStripMenuItem.Name = "zoomImageOutToolStripMenuItem";
            this.zoomImageOutToolStripMenuItem.Size = new System.Drawing.Size(175, 24);
            this.zoomImageOutToolStripMenuItem.Text = "&Zoom out 2x";
            this.zoomImageOutToolStripMenuItem.Click += new System.EventHandler(this.zoomOut2xToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(172, 6);
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size(175, 24);
            this.optionsToolStripMenuItem.Text = "&Options...";
            this.optionsToolStripMenuItem.Click += new System.EventHandler(this.optionsToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dragModeToolStripMenuItem,
            this.toolStripSeparator6,
            this.zoomToolStripMenuItem,
            this.zoomViewInToolStripMenuItem,
            this.zoomViewOutToolStripMenuItem,
            this.fitToWindowToolStripMenuItem,
            this.toolStripSeparator4,
            this.fitWindowToImageToolStripMenuItem,
            this.toolStripSeparator5,
            this.showStatusToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(53, 24);
            this.viewToolStripMenuItem.Text = "&View";
            // 
            // dragModeToolStripMenuItem
            // 
            this.dragModeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fromCenterToolStripMenuItem,
            this.fromCornerToolStripMenuItem,
            this.panToolStripMenuItem});
            this.dragModeToolStripMenuItem.Name = "dragModeToolStripMenuItem";
            this.dragModeToolStripMenuItem.Size = new System.Drawing.Size(257, 24);
            this.dragModeToolStripMenuItem.Text = "&Drag mode";
            // 
            // fromCenterToolStripMenuItem
            // 
            this.fromCenterToolStripMenuItem.Name = "fromCenterToolStripMenuItem";
            this.fromCenterToolStripMenuItem.Size = new System.Drawing.Size(158, 24);
            this.fromCenterToolStripMenuItem.Tag = "FromCenter";
            this.fromCenterToolStripMenuItem.Text = "From &center";
            this.fromCenterToolStripMenuItem.Click += new System.EventHandler(this.dragModeToolStripMenuItem_Click);
            // 
            // fromCornerToolStripMenuItem
            // 
            this.fromCornerToolStripMenuItem.Name = "fromCornerToolStripMenuItem";
            this.fromCornerToolStripMenuItem.Size = new System.Drawing.Size(158, 24);
            this.fromCornerToolStripMenuItem.Tag = "FromCorner";
            this.fromCornerToolStripMenuItem.Text = "From c&orner";
            this.fromCornerToolStripMenuItem.Click += new System.EventHandler(this.dragModeToolStripMenuItem_Click);
            // 
            // panToolStripMenuItem
            // 
            this.panToolStripMenuItem.Name = "panToolStripMenuItem";
            this.panToolStripMenuItem.Size = new System.Drawing.Size(158, 24);
            this.panToolStripMenuItem.Tag = "Pan";
            this.panToolStripMenuItem.Text = "&Pan";
            this.panToolStripMenuItem.Click += new System.EventHandler(this.dragModeToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(254, 6);
            // 
            // zoomToolStripMenuItem
            // 
            this.zoomToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.customToolStripMenuItem});
            this.zoomToolStripMenuItem.Name = "zoomToolStripMenuItem";
            this.zoomToolStripMenuItem.Size = new System.Drawing.Size(257, 24);
            this.zoomToolStripMenuItem.Text = "&Zoom";
            this.zoomToolStripMenuItem.DropDownOpening += new System.EventHandler(this.zoomToolStripMenuItem_Click);
            // 
            // customToolStripMenuItem
            // 
            this.customToolStripMenuItem.Name = "customToolStripMenuItem";
            this.customToolStripMenuItem.Size = new System.Drawing.Size(137, 24);
            this.customToolStripMenuItem.Tag = "&Custom...";
            this.customToolStripMenuItem.Text = "&Custom...";
            this.customToolStripMenuItem.Click += new System.EventHandler(this.customToolStripMenuItem_Click);
            // 
            // zoomViewInToolStripMenuItem
            // 
            this.zoomViewInToolStripMenuItem.Name = "zoomViewInToolStripMenuItem";
            this.zoomViewInToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Oemplus)));
            this.zoomViewInToolStripMenuItem.Size = new System.Drawing.Size(257, 24);
            this.zoomViewInToolStripMenuItem.Text = "Zoom &in";
            this.zoomViewInToolStripMenuItem.Click += new System.EventHandler(this.zoomViewInToolStripMenuItem_Click);
            // 
            // zoomViewOutToolStripMenuItem
            // 
            this.zoomViewOutToolStripMenuItem.Name = "zoomViewOutToolStripMenuItem";
            this.zoomViewOutToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.OemMinus)));
            this.zoomViewOutToolStripMenuItem.Size = new System.Drawing.Size(257, 24);
            this.zoomViewOutToolStripMenuItem.Text = "Zoom &out";
            this.zoomViewOutToolStripMenuItem.Click += new System.EventHandler(this.zoomViewOutToolStripMenuItem_Click);
            // 
            // fitToWindowToolStripMenuItem
            // 
            this.fitToWindowToolStripMenuItem.CheckOnClick = true;
            this.fitToWindowToolStripMenuItem.Name = "fitToWindowToolStripMenuItem";
            this.fitToWindowToolStripMenuItem.Size = new System.Drawing.Size(257, 24);
            this.fitToWindowToolStripMenuItem.Text = "&Fit to window";
            this.fitToWindowToolStripMenuItem.CheckedChanged += new System.EventHandler(this.fitToWindowToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(254, 6);
            // 
            // fitWindowToImageToolStripMenuItem
            // 
            this.fitWindowToImageToolStripMenuItem.Name = "fitWindowToImageToolStripMenuItem";
            this.fitWindowToImageToolStripMenuItem.Size = new System.Drawing.Size(257, 24);
            this.fitWindowToImageToolStripMenuItem.Text = "Fit &window to image";
            this.fitWindowToImageToolStripMenuItem.Click += new System.EventHandler(this.fitWindowToImageToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(254, 6);
            // 
            // showStatusToolStripMenuItem
            // 
            this.showStatusToolStripMenuItem.CheckOnClick = true;
            this.showStatusToolStripMenuItem.Name = "showStatusToolStripMenuItem";
            this.showStatusToolStripMenuItem.Size = new System.Drawing.Size(257, 24);
            this.showStatusToolStripMenuItem.Text = "&Show status";
            this.showStatusToolStripMenuItem.CheckedChanged += new System.EventHandler(this.showStatusToolStripMenuItem_CheckedChanged);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 160);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(182, 25);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            this.statusStrip1.Visible = false;
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(25, 20);
            this.toolStripStatusLabel1.Text = "    ";
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.drawPanel1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 28);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(182, 132);
            this.panel1.TabIndex = 2;
            // 
            // drawPanel1
            // 
            this.drawPanel1.Cursor = System.Windows.Forms.Cursors.Cross;
            this.drawPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.drawPanel1.DragMode = Mandeldot.DragMode.FromCenter;
            this.drawPanel1.Location = new System.Drawing.Point(0, 0);
            this.drawPanel1.Name = "drawPanel1";
            this.drawPanel1.Settings = null;
            this.drawPanel1.Size = new System.Drawing.Size(182, 132);
            this.drawPanel1.TabIndex = 0;
            this.drawPanel1.RenderingChanged += new System.EventHandler<System.EventArgs>(this.drawPanel1_RenderingChanged);
            this.drawPanel1.SettingsChanged += new System.EventHandler<System.EventArgs>(this.drawPanel1_SettingsChanged);
            // 
            // MandeldotForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(182, 185);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.DoubleBuffered = true;
            this.MainMenuStrip = this.menuStrip1;
            this.MinimumSize = new System.Drawing.Size(200, 230);
            this.Name = "MandeldotForm";
            this.Text = "Mandeldot";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem toolsToolStripMenuItem;
        private ToolStripMenuItem optionsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem cancelRenderingToolStripMenuItem;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripMenuItem renderToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem undoZoomToolStripMenuItem;
        private ToolStripMenuItem zoomImageOutToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private Panel panel1;
        private MandeldotPanel drawPanel1;
        private ToolStripMenuItem viewToolStripMenuItem;
        private ToolStripMenuItem zoomViewInToolStripMenuItem;
        private ToolStripMenuItem zoomViewOutToolStripMenuItem;
        private ToolStripMenuItem showStatusToolStripMenuItem;
        private ToolStripMenuItem zoomImageInToolStripMenuItem;
        private ToolStripMenuItem zoomToolStripMenuItem;
        private ToolStripMenuItem customToolStripMenuItem;
        private ToolStripMenuItem fitToWindowToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem fitWindowToImageToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem dragModeToolStripMenuItem;
        private ToolStripMenuItem fromCenterToolStripMenuItem;
        private ToolStripMenuItem fromCornerToolStripMenuItem;
        private ToolStripMenuItem panToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem saveImageAsToolStripMenuItem;
    }
}
