using System;
using System.Configuration;
using System.Windows.Forms;
using ElbeRix.Utilities.Update;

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
