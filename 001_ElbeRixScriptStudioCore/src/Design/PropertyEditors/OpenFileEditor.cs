/*
 * Opens an open-file dialog seeded with the current path and returns the chosen file, or the old
 * value unless the dialog ends with OK.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace ElbeRix.ScriptStudio.Core.Design.PropertyEditors
{
    /// <summary>
    /// Edits a file path with the open file dialog.
    /// </summary>
    public class OpenFileEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                // A value that is not a string gives null here. The dialog is disposed when the
                // using block ends, after its result has been read.
                dialog.FileName = value as string;
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : value;
            }
        }
    }
}
