using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;
using ElbeRix.ScriptStudio.Core.Tasks;

namespace ElbeRix.ScriptStudio.GenericTasks.Forms.PropertyEditors
{
    /// <summary>
    /// This is a custom UITypeEditor that opens a dialog for editing registry values.
    /// </summary>
    public class RegistryValueEditor : UITypeEditor
    {
        #region Private Fields
        private IWindowsFormsEditorService _editorService = null;
        #endregion

        #region Private Properties
        private IWindowsFormsEditorService EditorService
        {
            get { return _editorService; }
            set { _editorService = value; }
        }
        #endregion

        #region Public Methods
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// The dialog edits the RegistryTask itself. Its result is ignored, and the property's value
        /// as the dialog left it is returned, so a grid that writes the result back keeps the
        /// change.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context,
            IServiceProvider provider, object value)
        {
            EditorService =
                (IWindowsFormsEditorService)provider.GetService(
                    typeof(IWindowsFormsEditorService));


            if (EditorService != null)
            {
                // This requires context.Instance to be an ITaskCore whose TaskImplementation is a
                // RegistryTask. Otherwise the form receives null.
                ITaskCore taskCore = context.Instance as ITaskCore;
                RegistryTask task = taskCore.TaskImplementation as RegistryTask;

                EditRegistryValueForm form = new EditRegistryValueForm(task);
                form.ShowDialog();
                form.Dispose();
                // Mono's grid writes the returned value back even when it is the one it passed in,
                // which would undo the dialog's change to this very property.
                value = context.PropertyDescriptor.GetValue(context.Instance);

                
            }
            return value;

        }
        #endregion

    }
}
