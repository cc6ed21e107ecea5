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
            this.uxOpenMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uxSaveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uxSaveAsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uxSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.uxExitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uxEditMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.uxUndoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uxRedoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uxSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.uxCutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uxCopyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uxPasteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uxDeleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uxSelectAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uxSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.uxChainMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uxAddVariableMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uxViewMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.uxAutoArrangeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uxCenterViewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uxZoomInMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uxZoomOutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uxSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.uxNavigateBackwardMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uxNavigateForwardMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uxNavigateTopMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uxRunMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.uxRunMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uxStopMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uxHelpMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.uxCheckForUpdatesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uxSplitContainer = new System.Windows.Forms.SplitContainer();
            this.uxDesigner = new ElbeRix.ScriptStudio.Core.Design.Designer();
            this.uxTabControl = new System.Windows.Forms.TabControl();
            this.uxLogPage = new System.Windows.Forms.TabPage();
            this.uxLog = new ElbeRix.ScriptStudio.Core.Design.Log();
            this.uxVariablesPage = new System.Windows.Forms.TabPage();
            this.uxVariables = new ElbeRix.ScriptStudio.Core.Design.Variables();
            this.uxUserFunctionsPage = new System.Windows.Forms.TabPage();
            this.uxUserFunctions = new ElbeRix.ScriptStudio.Core.Design.UserFunctions();
            this.uxNavigationPage = new System.Windows.Forms.TabPage();
            this.uxNavigation = new ElbeRix.ScriptStudio.Core.Navigation.Navigation();
            this.uxOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.uxSaveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.uxMenuStrip.SuspendLayout();
            this.uxSplitContainer.Panel1.SuspendLayout();
            this.uxSplitContainer.Panel2.SuspendLayout();
            this.uxSplitContainer.SuspendLayout();
            this.uxTabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // uxMenuStrip
            // 
            this.uxMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.uxFileMenu,
            this.uxEditMenu,
            this.uxViewMenu,
            this.uxRunMenu,
            this.uxHelpMenu});
            this.uxMenuStrip.Location = new System.Drawing.Point(0, 0);
            this.uxMenuStrip.Name = "uxMenuStrip";
            this.uxMenuStrip.Size = new System.Drawing.Size(1024, 24);
            this.uxMenuStrip.TabIndex = 0;
            // 
            // uxFileMenu
            // 
            this.uxFileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.uxOpenMenuItem,
            this.uxSaveMenuItem,
            this.uxSaveAsMenuItem,
            this.uxSeparator1,
            this.uxExitMenuItem});
            this.uxFileMenu.Name = "uxFileMenu";
            this.uxFileMenu.Text = "&File";
            // 
            // uxOpenMenuItem
            // 
            this.uxOpenMenuItem.Name = "uxOpenMenuItem";
            this.uxOpenMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O));
            this.uxOpenMenuItem.Text = "&Open...";
            this.uxOpenMenuItem.Click += new System.EventHandler(this.uxOpenMenuItem_Click);
            // 
            // uxSaveMenuItem
            // 
            this.uxSaveMenuItem.Name = "uxSaveMenuItem";
            this.uxSaveMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S));
            this.uxSaveMenuItem.Text = "&Save";
            this.uxSaveMenuItem.Click += new System.EventHandler(this.uxSaveMenuItem_Click);
            // 
            // uxSaveAsMenuItem
            // 
            this.uxSaveAsMenuItem.Name = "uxSaveAsMenuItem";
            this.uxSaveAsMenuItem.Text = "Save &As...";
            this.uxSaveAsMenuItem.Click += new System.EventHandler(this.uxSaveAsMenuItem_Click);
            // 
            // uxExitMenuItem
            // 
            this.uxExitMenuItem.Name = "uxExitMenuItem";
            this.uxExitMenuItem.Text = "E&xit";
            this.uxExitMenuItem.Click += new System.EventHandler(this.uxExitMenuItem_Click);
            // 
            // uxEditMenu
            // 
            this.uxEditMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.uxUndoMenuItem,
            this.uxRedoMenuItem,
            this.uxSeparator3,
            this.uxCutMenuItem,
            this.uxCopyMenuItem,
            this.uxPasteMenuItem,
            this.uxDeleteMenuItem,
            this.uxSelectAllMenuItem,
            this.uxSeparator4,
            this.uxChainMenuItem,
            this.uxAddVariableMenuItem});
            this.uxEditMenu.Name = "uxEditMenu";
            this.uxEditMenu.Text = "&Edit";
            // 
            // uxUndoMenuItem
            // 
            this.uxUndoMenuItem.Name = "uxUndoMenuItem";
            this.uxUndoMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z));
            this.uxUndoMenuItem.Text = "&Undo";
            this.uxUndoMenuItem.Click += new System.EventHandler(this.uxUndoMenuItem_Click);
            // 
            // uxRedoMenuItem
            // 
            this.uxRedoMenuItem.Name = "uxRedoMenuItem";
            this.uxRedoMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y));
            this.uxRedoMenuItem.Text = "&Redo";
            this.uxRedoMenuItem.Click += new System.EventHandler(this.uxRedoMenuItem_Click);
            // 
            // uxCutMenuItem
            // 
            this.uxCutMenuItem.Name = "uxCutMenuItem";
            this.uxCutMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X));
            this.uxCutMenuItem.Text = "Cu&t";
            this.uxCutMenuItem.Click += new System.EventHandler(this.uxCutMenuItem_Click);
            // 
            // uxCopyMenuItem
            // 
            this.uxCopyMenuItem.Name = "uxCopyMenuItem";
            this.uxCopyMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C));
            this.uxCopyMenuItem.Text = "&Copy";
            this.uxCopyMenuItem.Click += new System.EventHandler(this.uxCopyMenuItem_Click);
            // 
            // uxPasteMenuItem
            // 
            this.uxPasteMenuItem.Name = "uxPasteMenuItem";
            this.uxPasteMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V));
            this.uxPasteMenuItem.Text = "&Paste";
            this.uxPasteMenuItem.Click += new System.EventHandler(this.uxPasteMenuItem_Click);
            // 
            // uxDeleteMenuItem
            // 
            this.uxDeleteMenuItem.Name = "uxDeleteMenuItem";
            this.uxDeleteMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.Delete));
            this.uxDeleteMenuItem.Text = "&Delete";
            this.uxDeleteMenuItem.Click += new System.EventHandler(this.uxDeleteMenuItem_Click);
            // 
            // uxSelectAllMenuItem
            // 
            this.uxSelectAllMenuItem.Name = "uxSelectAllMenuItem";
            this.uxSelectAllMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A));
            this.uxSelectAllMenuItem.Text = "Select &All";
            this.uxSelectAllMenuItem.Click += new System.EventHandler(this.uxSelectAllMenuItem_Click);
            // 
            // uxChainMenuItem
            // 
            this.uxChainMenuItem.Name = "uxChainMenuItem";
            this.uxChainMenuItem.Text = "C&hain Selected Tasks";
            this.uxChainMenuItem.Click += new System.EventHandler(this.uxChainMenuItem_Click);
            // 
            // uxAddVariableMenuItem
            // 
            this.uxAddVariableMenuItem.Name = "uxAddVariableMenuItem";
            this.uxAddVariableMenuItem.Text = "Add &Variable...";
            this.uxAddVariableMenuItem.Click += new System.EventHandler(this.uxAddVariableMenuItem_Click);
            // 
            // uxViewMenu
            // 
            this.uxViewMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.uxAutoArrangeMenuItem,
            this.uxCenterViewMenuItem,
            this.uxZoomInMenuItem,
            this.uxZoomOutMenuItem,
            this.uxSeparator5,
            this.uxNavigateBackwardMenuItem,
            this.uxNavigateForwardMenuItem,
            this.uxNavigateTopMenuItem});
            this.uxViewMenu.Name = "uxViewMenu";
            this.uxViewMenu.Text = "&View";
            // 
            // uxAutoArrangeMenuItem
            // 
            this.uxAutoArrangeMenuItem.Name = "uxAutoArrangeMenuItem";
            this.uxAutoArrangeMenuItem.Text = "&Auto Arrange";
            this.uxAutoArrangeMenuItem.Click += new System.EventHandler(this.uxAutoArrangeMenuItem_Click);
            // 
            // uxCenterViewMenuItem
            // 
            this.uxCenterViewMenuItem.Name = "uxCenterViewMenuItem";
            this.uxCenterViewMenuItem.Text = "&Center View";
            this.uxCenterViewMenuItem.Click += new System.EventHandler(this.uxCenterViewMenuItem_Click);
            // 
            // uxZoomInMenuItem
            // 
            this.uxZoomInMenuItem.Name = "uxZoomInMenuItem";
            this.uxZoomInMenuItem.Text = "Zoom &In";
            this.uxZoomInMenuItem.Click += new System.EventHandler(this.uxZoomInMenuItem_Click);
            // 
            // uxZoomOutMenuItem
            // 
            this.uxZoomOutMenuItem.Name = "uxZoomOutMenuItem";
            this.uxZoomOutMenuItem.Text = "Zoom &Out";
            this.uxZoomOutMenuItem.Click += new System.EventHandler(this.uxZoomOutMenuItem_Click);
            // 
            // uxNavigateBackwardMenuItem
            // 
            this.uxNavigateBackwardMenuItem.Name = "uxNavigateBackwardMenuItem";
            this.uxNavigateBackwardMenuItem.Text = "Navigate &Backward";
            this.uxNavigateBackwardMenuItem.Click += new System.EventHandler(this.uxNavigateBackwardMenuItem_Click);
            // 
            // uxNavigateForwardMenuItem
            // 
            this.uxNavigateForwardMenuItem.Name = "uxNavigateForwardMenuItem";
            this.uxNavigateForwardMenuItem.Text = "Navigate &Forward";
            this.uxNavigateForwardMenuItem.Click += new System.EventHandler(this.uxNavigateForwardMenuItem_Click);
            // 
            // uxNavigateTopMenuItem
            // 
            this.uxNavigateTopMenuItem.Name = "uxNavigateTopMenuItem";
            this.uxNavigateTopMenuItem.Text = "Navigate &Top";
            this.uxNavigateTopMenuItem.Click += new System.EventHandler(this.uxNavigateTopMenuItem_Click);
            // 
            // uxRunMenu
            // 
            this.uxRunMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.uxRunMenuItem,
            this.uxStopMenuItem});
            this.uxRunMenu.Name = "uxRunMenu";
            this.uxRunMenu.Text = "&Run";
            // 
            // uxRunMenuItem
            // 
            this.uxRunMenuItem.Name = "uxRunMenuItem";
            this.uxRunMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.F5));
            this.uxRunMenuItem.Text = "&Run";
            this.uxRunMenuItem.Click += new System.EventHandler(this.uxRunMenuItem_Click);
            // 
            // uxStopMenuItem
            // 
            this.uxStopMenuItem.Name = "uxStopMenuItem";
            this.uxStopMenuItem.Text = "&Stop";
            this.uxStopMenuItem.Click += new System.EventHandler(this.uxStopMenuItem_Click);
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
            // uxSplitContainer
            // 
            this.uxSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uxSplitContainer.Location = new System.Drawing.Point(0, 24);
            this.uxSplitContainer.Name = "uxSplitContainer";
            this.uxSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.uxSplitContainer.Panel1.Controls.Add(this.uxDesigner);
            this.uxSplitContainer.Panel2.Controls.Add(this.uxTabControl);
            this.uxSplitContainer.Size = new System.Drawing.Size(1024, 676);
            this.uxSplitContainer.SplitterDistance = 480;
            this.uxSplitContainer.TabIndex = 1;
            // 
            // uxDesigner
            // 
            this.uxDesigner.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uxDesigner.Name = "uxDesigner";
            this.uxDesigner.TabIndex = 0;
            // 
            // uxTabControl
            // 
            this.uxTabControl.Controls.Add(this.uxLogPage);
            this.uxTabControl.Controls.Add(this.uxVariablesPage);
            this.uxTabControl.Controls.Add(this.uxUserFunctionsPage);
            this.uxTabControl.Controls.Add(this.uxNavigationPage);
            this.uxTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uxTabControl.Name = "uxTabControl";
            this.uxTabControl.SelectedIndex = 0;
            this.uxTabControl.TabIndex = 0;
            // 
            // uxLogPage
            // 
            this.uxLogPage.Controls.Add(this.uxLog);
            this.uxLogPage.Name = "uxLogPage";
            this.uxLogPage.Text = "Log";
            this.uxLogPage.UseVisualStyleBackColor = true;
            // 
            // uxLog
            // 
            this.uxLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uxLog.Name = "uxLog";
            // 
            // uxVariablesPage
            // 
            this.uxVariablesPage.Controls.Add(this.uxVariables);
            this.uxVariablesPage.Name = "uxVariablesPage";
            this.uxVariablesPage.Text = "Variables";
            this.uxVariablesPage.UseVisualStyleBackColor = true;
            // 
            // uxVariables
            // 
            this.uxVariables.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uxVariables.Name = "uxVariables";
            // 
            // uxUserFunctionsPage
            // 
            this.uxUserFunctionsPage.Controls.Add(this.uxUserFunctions);
            this.uxUserFunctionsPage.Name = "uxUserFunctionsPage";
            this.uxUserFunctionsPage.Text = "User Functions";
            this.uxUserFunctionsPage.UseVisualStyleBackColor = true;
            // 
            // uxUserFunctions
            // 
            this.uxUserFunctions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uxUserFunctions.Name = "uxUserFunctions";
            // 
            // uxNavigationPage
            // 
            this.uxNavigationPage.Controls.Add(this.uxNavigation);
            this.uxNavigationPage.Name = "uxNavigationPage";
            this.uxNavigationPage.Text = "Navigation";
            this.uxNavigationPage.UseVisualStyleBackColor = true;
            // 
            // uxNavigation
            // 
            this.uxNavigation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uxNavigation.Name = "uxNavigation";
            // 
            // uxOpenFileDialog
            // 
            this.uxOpenFileDialog.Filter = "Script Studio programs (*.ssp)|*.ssp|All files (*.*)|*.*";
            // 
            // uxSaveFileDialog
            // 
            this.uxSaveFileDialog.Filter = "Script Studio programs (*.ssp)|*.ssp|All files (*.*)|*.*";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 700);
            this.Controls.Add(this.uxSplitContainer);
            this.Controls.Add(this.uxMenuStrip);
            this.MainMenuStrip = this.uxMenuStrip;
            this.Name = "MainForm";
            this.Text = "Script Studio";
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.uxMenuStrip.ResumeLayout(false);
            this.uxMenuStrip.PerformLayout();
            this.uxSplitContainer.Panel1.ResumeLayout(false);
            this.uxSplitContainer.Panel2.ResumeLayout(false);
            this.uxSplitContainer.ResumeLayout(false);
            this.uxTabControl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip uxMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem uxFileMenu;
        private System.Windows.Forms.ToolStripMenuItem uxOpenMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uxSaveMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uxSaveAsMenuItem;
        private System.Windows.Forms.ToolStripSeparator uxSeparator1;
        private System.Windows.Forms.ToolStripMenuItem uxExitMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uxEditMenu;
        private System.Windows.Forms.ToolStripMenuItem uxUndoMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uxRedoMenuItem;
        private System.Windows.Forms.ToolStripSeparator uxSeparator3;
        private System.Windows.Forms.ToolStripMenuItem uxCutMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uxCopyMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uxPasteMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uxDeleteMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uxSelectAllMenuItem;
        private System.Windows.Forms.ToolStripSeparator uxSeparator4;
        private System.Windows.Forms.ToolStripMenuItem uxChainMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uxAddVariableMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uxViewMenu;
        private System.Windows.Forms.ToolStripMenuItem uxAutoArrangeMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uxCenterViewMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uxZoomInMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uxZoomOutMenuItem;
        private System.Windows.Forms.ToolStripSeparator uxSeparator5;
        private System.Windows.Forms.ToolStripMenuItem uxNavigateBackwardMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uxNavigateForwardMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uxNavigateTopMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uxRunMenu;
        private System.Windows.Forms.ToolStripMenuItem uxRunMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uxStopMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uxHelpMenu;
        private System.Windows.Forms.ToolStripMenuItem uxCheckForUpdatesMenuItem;
        private System.Windows.Forms.SplitContainer uxSplitContainer;
        private ElbeRix.ScriptStudio.Core.Design.Designer uxDesigner;
        private System.Windows.Forms.TabControl uxTabControl;
        private System.Windows.Forms.TabPage uxLogPage;
        private ElbeRix.ScriptStudio.Core.Design.Log uxLog;
        private System.Windows.Forms.TabPage uxVariablesPage;
        private ElbeRix.ScriptStudio.Core.Design.Variables uxVariables;
        private System.Windows.Forms.TabPage uxUserFunctionsPage;
        private ElbeRix.ScriptStudio.Core.Design.UserFunctions uxUserFunctions;
        private System.Windows.Forms.TabPage uxNavigationPage;
        private ElbeRix.ScriptStudio.Core.Navigation.Navigation uxNavigation;
        private System.Windows.Forms.OpenFileDialog uxOpenFileDialog;
        private System.Windows.Forms.SaveFileDialog uxSaveFileDialog;
    }
}
