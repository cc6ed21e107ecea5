using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using ElbeRix.ScriptStudio.Core.Design;
using ElbeRix.Utilities.Update;

namespace ElbeRix.ScriptStudio
{
    /// <summary>
    /// The studio's main window.
    /// </summary>
    public partial class MainForm : Form
    {
        #region Fields
        /// <summary>
        /// Read once when the form is built and handed to every upgrade form, both the background
        /// check and the one from the menu.
        /// </summary>
        private readonly Version _localVersion = UpgradeComponent.GetLocalVersion();
        private readonly string[] _args;
        #endregion

        #region Constructors
        public MainForm(string[] args)
        {
            this.InitializeComponent();
            this._args = args;
            // Runs after InitializeComponent, because the designer and the panes it wires only
            // exist once the controls are created.
            this.JoinPanes();
        }
        #endregion

        private DesignSurface DesignSurface
        {
            get { return this.uxDesigner.DesignSurface; }
        }

        /// <summary>
        /// The panes hook the surface's Program when their surface is set, so they are joined
        /// again whenever a load replaces it; name=value arguments become command-line variables
        /// of every program.
        /// </summary>
        private void JoinPanes()
        {
            // Set before the panes are joined, so the arguments are already in place when a pane
            // first reads the program.
            this.DesignSurface.CommandlineArguments = this._args;
            this.uxDesigner.DesignProperties.ReferencedDesignSurface = this.DesignSurface;
            this.uxLog.ReferencedDesignSurface = this.DesignSurface;
            this.uxVariables.ReferencedDesignSurface = this.DesignSurface;
            this.uxUserFunctions.ReferencedDesignSurface = this.DesignSurface;
            this.uxNavigation.ReferencedDesignSurface = this.DesignSurface;
        }

        #region File
        private void OpenProgram(string filename)
        {
            this.DesignSurface.LoadProgram(filename);
            // Without rejoining, the panes would stay hooked to the program this load just
            // replaced.
            this.JoinPanes();
        }

        private void uxOpenMenuItem_Click(object sender, EventArgs e)
        {
            if (this.uxOpenFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                this.OpenProgram(this.uxOpenFileDialog.FileName);
            }
        }

        private void uxSaveMenuItem_Click(object sender, EventArgs e)
        {
            // A program that was never saved has no file name, so Save becomes Save As; cancelling
            // that dialog saves nothing.
            if (string.IsNullOrEmpty(this.DesignSurface.Filename))
            {
                this.uxSaveAsMenuItem_Click(sender, e);
            }
            else
            {
                this.DesignSurface.SaveProgram(this.DesignSurface.Filename);
            }
        }

        private void uxSaveAsMenuItem_Click(object sender, EventArgs e)
        {
            if (this.uxSaveFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                this.DesignSurface.SaveProgram(this.uxSaveFileDialog.FileName);
            }
        }
        #endregion

        #region Edit
        private void uxUndoMenuItem_Click(object sender, EventArgs e) { this.DesignSurface.Undo(); }
        private void uxRedoMenuItem_Click(object sender, EventArgs e) { this.DesignSurface.Redo(); }
        private void uxCutMenuItem_Click(object sender, EventArgs e) { this.DesignSurface.Cut(); }
        private void uxCopyMenuItem_Click(object sender, EventArgs e) { this.DesignSurface.Copy(); }
        private void uxPasteMenuItem_Click(object sender, EventArgs e) { this.DesignSurface.Paste(); }
        private void uxDeleteMenuItem_Click(object sender, EventArgs e) { this.DesignSurface.Delete(); }
        private void uxSelectAllMenuItem_Click(object sender, EventArgs e) { this.DesignSurface.SelectAll(); }
        private void uxChainMenuItem_Click(object sender, EventArgs e) { this.DesignSurface.ChainSelectedTasks(); }
        private void uxAddVariableMenuItem_Click(object sender, EventArgs e) { this.DesignSurface.AddVariable(); }
        #endregion

        #region View
        private void uxAutoArrangeMenuItem_Click(object sender, EventArgs e) { this.DesignSurface.AutoArrange(); }
        private void uxCenterViewMenuItem_Click(object sender, EventArgs e) { this.DesignSurface.CenterView(); }
        /// <summary>
        /// Steps of 10 points: 100 becomes 110, and two steps out from 100 give 80.
        /// </summary>
        private void uxZoomInMenuItem_Click(object sender, EventArgs e) { this.DesignSurface.ZoomPercent += 10; }
        private void uxZoomOutMenuItem_Click(object sender, EventArgs e) { this.DesignSurface.ZoomPercent -= 10; }
        private void uxNavigateBackwardMenuItem_Click(object sender, EventArgs e) { this.DesignSurface.NavigateBackward(); }
        private void uxNavigateForwardMenuItem_Click(object sender, EventArgs e) { this.DesignSurface.NavigateForward(); }
        private void uxNavigateTopMenuItem_Click(object sender, EventArgs e) { this.DesignSurface.NavigateToTopMostSnippet(); }
        #endregion

        #region Run
        private void uxRunMenuItem_Click(object sender, EventArgs e) { this.DesignSurface.Program.Run(); }
        private void uxStopMenuItem_Click(object sender, EventArgs e) { this.DesignSurface.Program.Stop(); }
        #endregion

        #region Update
        private UpgradeForm CreateUpgradeForm()
        {
            // AppSettings gives null for a key the configuration lacks, and the upgrade form
            // receives that null as it is.
            return new UpgradeForm(this._localVersion, ConfigurationManager.AppSettings["UpdateUrl"], ConfigurationManager.AppSettings["WebsiteUrl"], ConfigurationManager.AppSettings["UpdateVersionKey"]);
        }

        /// <summary>
        /// Opens a program file given first, once the window and its controls exist, so its lines
        /// are drawn between their sockets; then checks for a newer version in the background, and
        /// the dialog appears only when one is found.
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            // Only the first argument can name a program file, and only when that file exists;
            // otherwise nothing is opened and the arguments still reach programs as variables.
            if (this._args.Length > 0 && File.Exists(this._args[0]))
            {
                this.OpenProgram(this._args[0]);
            }
            this.CreateUpgradeForm().ShowDialogAsync(this);
        }

        private void uxCheckForUpdatesMenuItem_Click(object sender, EventArgs e)
        {
            // The using disposes the form once its modal dialog closes.
            using (UpgradeForm form = this.CreateUpgradeForm())
            {
                form.ShowDialog(this);
            }
        }
        #endregion

        private void uxExitMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
