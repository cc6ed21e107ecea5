namespace ElbeRix.ScriptStudio
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.uxMenuStrip = new System.Windows.Forms.MenuStrip();
            this.uxFileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.uxExitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uxHelpMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.uxCheckForUpdatesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uxMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // uxMenuStrip
            // 
            this.uxMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.uxFileMenu,
            this.uxHelpMenu});
            this.uxMenuStrip.Location = new System.Drawing.Point(0, 0);
            this.uxMenuStrip.Name = "uxMenuStrip";
            this.uxMenuStrip.Size = new System.Drawing.Size(1024, 24);
            this.uxMenuStrip.TabIndex = 0;
            // 
            // uxFileMenu
            // 
            this.uxFileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.uxExitMenuItem});
            this.uxFileMenu.Name = "uxFileMenu";
            this.uxFileMenu.Text = "&File";
            // 
            // uxExitMenuItem
            // 
            this.uxExitMenuItem.Name = "uxExitMenuItem";
            this.uxExitMenuItem.Text = "E&xit";
            this.uxExitMenuItem.Click += new System.EventHandler(this.uxExitMenuItem_Click);
            // 
            // uxHelpMenu
            // 
            this.uxHelpMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.uxCheckForUpdatesMenuItem});
            this.uxHelpMenu.Name = "uxHelpMenu";
            this.uxHelpMenu.Text = "&Help";
            // 
            // uxCheckForUpdatesMenuItem
            // 
            this.uxCheckForUpdatesMenuItem.Name = "uxCheckForUpdatesMenuItem";
            this.uxCheckForUpdatesMenuItem.Text = "Check for &Updates";
            this.uxCheckForUpdatesMenuItem.Click += new System.EventHandler(this.uxCheckForUpdatesMenuItem_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 700);
            this.Controls.Add(this.uxMenuStrip);
            this.MainMenuStrip = this.uxMenuStrip;
            this.Name = "MainForm";
            this.Text = "Script Studio";
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.uxMenuStrip.ResumeLayout(false);
            this.uxMenuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip uxMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem uxFileMenu;
        private System.Windows.Forms.ToolStripMenuItem uxExitMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uxHelpMenu;
        private System.Windows.Forms.ToolStripMenuItem uxCheckForUpdatesMenuItem;
    }
}
