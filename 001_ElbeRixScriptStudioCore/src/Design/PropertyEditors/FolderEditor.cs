/*
 * Opens a folder browser seeded with the current path and returns the chosen folder, or the old
 * value unless the dialog ends with OK.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace ElbeRix.ScriptStudio.Core.Design.PropertyEditors
{
    /// <summary>
    /// Edits a folder path with the folder browser.
    /// </summary>
    public class FolderEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                // A value that is not a string gives null here, so the browser opens with no
                // folder preselected.
                dialog.SelectedPath = value as string;
                return dialog.ShowDialog() == DialogResult.OK ? dialog.SelectedPath : value;
            }
        }
    }
}
