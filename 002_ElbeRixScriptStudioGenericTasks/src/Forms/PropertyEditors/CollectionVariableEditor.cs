/*
 * Opens a modal property-grid editor for a task's collection setting. It looks up the task being
 * edited through the task core. The collection type that task reports decides what happens: an
 * error for no type, an informational message for the dynamic types, or a file-collection dialog.
 * Only the file case can change the returned value.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;
using ElbeRix.ScriptStudio.Core.Tasks;
using System.Collections.ObjectModel;
using ElbeRix.ScriptStudio.GenericTasks.IO;

namespace ElbeRix.ScriptStudio.GenericTasks.Forms.PropertyEditors
{
    /// <summary>
    /// This is a custom UITypeEditor that allows for nice editing of collections.
    /// </summary>
    public class CollectionVariableEditor : UITypeEditor
    {
        #region Private Fields
        /// <summary>
        /// Holds the service fetched by the most recent EditValue call.
        /// </summary>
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
            // Modal makes the grid show an ellipsis button that calls EditValue.
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context,
            IServiceProvider provider, object value)
        {
            EditorService =
                (IWindowsFormsEditorService)provider.GetService(
                    typeof(IWindowsFormsEditorService));

            // Without a forms editor service from the host, the value is returned unchanged.
            if (EditorService != null)
            {
                ITaskCore taskCore = context.Instance as ITaskCore;
                // The collection type comes from the task implementation behind the grid's
                // selected task core.
                ICollectionVariableEditorSubject sub = taskCore.TaskImplementation as ICollectionVariableEditorSubject;

                switch (sub.CollectionType)
                {
                    
                    case CollectionType.None:
                        throw new InvalidOperationException("You must select a 'Collection Type' before editing the collection.");

                    case CollectionType.IEnumerableObject:
                        // Dynamic collections are only explained to the user, and the value comes
                        // back unchanged.
                        MessageBox.Show("When the 'Collection Type' property is 'IEnumerable Object', " +
                            "you must pass a dynamic collection object to this property through the 'Expressions' property " +
                            "rather than set it directly here.", "Edit Collection", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        break;

                    case CollectionType.DataTable:
                        MessageBox.Show("When the 'Collection Type' property is 'DataTable', " +
                            "you must pass a dynamic DataTable object to this property through the 'Expressions' property " +
                            "rather than set it directly here.", "Edit Collection", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        break;

                    case CollectionType.Files:
                        value = EditFiles(context, provider, value);
                        break;
                    
                    default:
                        throw new NotSupportedException();

                }
                
            }
            return value;

        }
        #endregion

        /// <summary>
        /// Shows the file-collection dialog for the task's FileSystemUtility and returns either its
        /// clone or the original value.
        /// </summary>
        private object EditFiles(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            ITaskCore taskCore = context.Instance as ITaskCore;
            ICollectionVariableEditorSubject sub = taskCore.TaskImplementation as ICollectionVariableEditorSubject;
            FileSystemUtility fileSystemUtility = sub.CollectionObject as FileSystemUtility;
            EditFileCollectionForm editForm = new EditFileCollectionForm(fileSystemUtility);
            DialogResult result = editForm.ShowDialog();
            if (result == DialogResult.OK)
            {
                // Only OK replaces the value with the dialog's clone; on cancel the original
                // object is returned, so edits on the clone are dropped.
                value = editForm.FileSystemUtilityClone;
            }
            // Disposed only after the clone has been read from it.
            editForm.Dispose();
            return value;
        }
    }


}
