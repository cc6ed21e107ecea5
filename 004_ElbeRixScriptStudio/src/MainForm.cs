using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using ElbeRix.ScriptStudio.Core.Design;
using ElbeRix.Utilities.Update;
using Microsoft.VisualBasic;

namespace ElbeRix.ScriptStudio
{
    /// <summary>
    /// The studio's main window.
    /// </summary>
    public partial class MainForm : Form
    {
        #region Fields
        private readonly Version _localVersion = UpgradeComponent.GetLocalVersion();
        #endregion

        #region Constructors
        public MainForm(string[] args)
        {
            this.InitializeComponent();
            this.uxDesigner.DesignProperties.ReferencedDesignSurface = this.DesignSurface;
            this.uxLog.ReferencedDesignSurface = this.DesignSurface;
            this.uxVariables.ReferencedDesignSurface = this.DesignSurface;
            this.uxUserFunctions.ReferencedDesignSurface = this.DesignSurface;
            this.uxNavigation.ReferencedDesignSurface = this.DesignSurface;

            // A program file given first is opened; name=value arguments become command-line variables.
            if (args.Length > 0 && File.Exists(args[0]))
            {
                this.DesignSurface.LoadProgram(args[0]);
            }
            this.DesignSurface.CommandlineArguments = args;
        }
        #endregion

        private DesignSurface DesignSurface
        {
            get { return this.uxDesigner.DesignSurface; }
        }

        #region File
        private void uxOpenMenuItem_Click(object sender, EventArgs e)
        {
            if (this.uxOpenFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                this.DesignSurface.LoadProgram(this.uxOpenFileDialog.FileName);
            }
        }

        private void uxSaveMenuItem_Click(object sender, EventArgs e)
        {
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

        private void uxLoadUserFunctionMenuItem_Click(object sender, EventArgs e)
        {
            if (this.uxOpenFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                this.DesignSurface.LoadUserFunction(this.uxOpenFileDialog.FileName);
            }
        }

        private void uxSaveUserFunctionMenuItem_Click(object sender, EventArgs e)
        {
            string name = Interaction.InputBox("User function to save:", "Save User Function", "", -1, -1);
            if (name.Length > 0 && this.uxSaveFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                this.DesignSurface.SaveUserFunction(name, this.uxSaveFileDialog.FileName);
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

        #region User functions
        private void uxCreateUserFunctionMenuItem_Click(object sender, EventArgs e) { this.DesignSurface.CreateUserDefinedFunction(); }

        private void uxEditUserFunctionMenuItem_Click(object sender, EventArgs e)
        {
            string name = Interaction.InputBox("User function to edit:", "Edit User Function", "", -1, -1);
            if (name.Length > 0)
            {
                this.DesignSurface.EditUserDefinedFunction(name);
            }
        }

        private void uxRemoveUserFunctionMenuItem_Click(object sender, EventArgs e)
        {
            string name = Interaction.InputBox("User function to remove:", "Remove User Function", "", -1, -1);
            if (name.Length > 0)
            {
                this.DesignSurface.RemoveUserDefinedFunction(name);
            }
        }
        #endregion

        #region Update
        private UpgradeForm CreateUpgradeForm()
        {
            return new UpgradeForm(this._localVersion, ConfigurationManager.AppSettings["UpdateUrl"], null, ConfigurationManager.AppSettings["UpdateVersionKey"]);
        }

        /// <summary>
        /// Checks for a newer version in the background; the dialog appears only when one is found.
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            this.CreateUpgradeForm().ShowDialogAsync(this);
        }

        private void uxCheckForUpdatesMenuItem_Click(object sender, EventArgs e)
        {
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
