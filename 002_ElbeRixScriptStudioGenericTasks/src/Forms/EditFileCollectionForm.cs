/*
 * Fills its three fields from an existing collection, or leaves the designer defaults when given
 * null. The browse button can replace the folder text. Only when the form closes with OK is a new
 * collection built from the control values. The caller reads it from FileSystemUtilityClone after
 * the dialog returns.
 */
using System;
using System.Windows.Forms;
using ElbeRix.ScriptStudio.GenericTasks.IO;

namespace ElbeRix.ScriptStudio.GenericTasks.Forms
{
    /// <summary>
    /// Edits which files a file collection holds: the folder, the search pattern and whether
    /// subfolders are searched. The edit goes to a new collection, handed out on OK.
    /// </summary>
    public partial class EditFileCollectionForm : Form
    {
        /// <summary>
        /// Stays null unless the form closed with OK, so a null here after ShowDialog means the
        /// edit was cancelled.
        /// </summary>
        private FileSystemUtility _fileSystemUtilityClone;

        internal FileSystemUtility FileSystemUtilityClone
        {
            get { return _fileSystemUtilityClone; }
        }

        internal EditFileCollectionForm(FileSystemUtility fileSystemUtility)
        {
            InitializeComponent();
            if (fileSystemUtility != null)
            {
                this.uxSourceFolder.Text = fileSystemUtility.SourceFolder;
                this.uxFileSearchPattern.Text = fileSystemUtility.FileSearchPattern;
                this.uxIncludeSubDirectories.Checked = fileSystemUtility.IncludeSubDirectories;
            }
        }

        /// <summary>
        /// FormClosing fires for every way of closing, so the DialogResult test keeps Cancel and
        /// the window's close box from producing a collection; the typed folder and pattern are
        /// passed on as they stand.
        /// </summary>
        private void EditFileCollectionForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)
            {
                _fileSystemUtilityClone = new FileSystemUtility(this.uxSourceFolder.Text, this.uxFileSearchPattern.Text, this.uxIncludeSubDirectories.Checked);
            }
        }

        private void uxBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                // The browser opens at the typed folder, and on cancel the text box keeps its old
                // value.
                dialog.SelectedPath = this.uxSourceFolder.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    this.uxSourceFolder.Text = dialog.SelectedPath;
                }
            }
        }
    }
}
