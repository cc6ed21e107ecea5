/*
 * Shows an open-file, save-file or folder dialog while a script runs, then writes the chosen path
 * and the dialog result into script variables. Run starts a dedicated STA thread that runs
 * RunThreadProc, waits for it to finish, and rethrows anything it threw. The dialog result comes
 * back through the DialogResult property: RunThreadProc sets it and Run reads it afterwards.
 * Depending on ErrorOnUserCancel, a cancel becomes either an exception or
 * RunResult.SucceededFalse. The configuration properties log undo items through the task core and
 * are persisted as versioned ISerializable data.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using ElbeRix.ScriptStudio.Core.Tasks;
using ElbeRix.ScriptStudio.Core;
using System.Windows.Forms;
using System.Threading;

namespace ElbeRix.ScriptStudio.GenericTasks
{
    [Serializable]
    public class FileSystemBrowserTask : ITaskImplementation, ISerializable
    {
        /// <summary>
        /// The version tag that GetObjectData writes, and the only value the deserializing
        /// constructor accepts; any other tag throws SerializationException.
        /// </summary>
        const string _version = "1";

        /// <summary>
        /// Host services for variables, undo and run results. Every property setter calls it, so it
        /// must be set before any property is assigned.
        /// </summary>
        ITaskCore _taskCore;
        internal ITaskCore TaskCore
        {
            get { return _taskCore; }
            set { _taskCore = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public string TaskTypeName
        {
            get { return "File System Browser"; }
        }

        [System.ComponentModel.Browsable(false)]
        public string TreePath
        {
            get { return "User Interface"; }
        }

        /// <summary>
        /// Chooses which dialog RunThreadProc builds and which dialog property supplies the path.
        /// Any value other than the three handled cases throws NotSupportedException.
        /// </summary>
        FileSystemBrowserType _fileSystemBrowserType;
        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.DisplayName("Browser Type")]
        [System.ComponentModel.Description("Specifies the type of browser dialog that will be shown to the user at script runtime.")]
        public FileSystemBrowserType FileSystemBrowserType
        {
            get { return _fileSystemBrowserType; }
            set 
            {
                TaskCore.AddUndoPropertyChangedItem("FileSystemBrowserType", this, _fileSystemBrowserType, value); 
                _fileSystemBrowserType = value; 
            }
        }
        

        /// <summary>
        /// A run result rather than configuration: RunThreadProc sets it after the dialog closes
        /// and Run reads it. It is still serialized, so the last result is saved with the task.
        /// </summary>
        DialogResult _dialogResult;
        [System.ComponentModel.ReadOnly(true)]
        [System.ComponentModel.DisplayName("Dialog Result")]
        [System.ComponentModel.Category("Run Results")]
        [System.ComponentModel.Description("The result of the dialog at runtime.  This property will show if the user cancelled the dialog or not.")]
        public DialogResult DialogResult
        {
            get { return _dialogResult; }
            set 
            {
                TaskCore.AddUndoPropertyChangedItem("DialogResult", this, _dialogResult, value); 
                _dialogResult = value; 
            }
        }

        string _resultVariable;
        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.DisplayName("Result Variable")]
        [System.ComponentModel.Description("The name of a variable that will contain the full path of the resulting folder or file selected by the user at runtime.")]
        public string ResultVariable
        {
            get { return _resultVariable; }
            set 
            {
                TaskCore.AddUndoPropertyChangedItem("ResultVariable", this, _resultVariable, value); 
                _resultVariable = value; 
            }
        }

        string _dialogResultVariable;
        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.DisplayName("Dialog Result Variable")]
        [System.ComponentModel.Description("The name of a variable that will contain the dialog result at runtime.  For example, if the user cancelled the dialog, the variable specified in this property will contain 'Cancel'.")]
        public string DialogResultVariable
        {
            get { return _dialogResultVariable; }
            set 
            {
                TaskCore.AddUndoPropertyChangedItem("DialogResultVariable", this, _dialogResultVariable, value); 
                _dialogResultVariable = value; 
            }
        }

        /// <summary>
        /// Only a Cancel result is affected. With this false, Cancel sets RunResult to
        /// SucceededFalse and throws nothing.
        /// </summary>
        bool _errorOnUserCancel;
        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.DisplayName("Error on User Cancel")]
        [System.ComponentModel.Description("When true, this task will result in an error if the user cancels the browser dialog.  When false, the task will result in 'SucceededFalse' if the user cancels.")]
        public bool ErrorOnUserCancel
        {
            get { return _errorOnUserCancel; }
            set 
            {
                TaskCore.AddUndoPropertyChangedItem("ErrorOnUserCancel", this, _errorOnUserCancel, value); 
                _errorOnUserCancel = value; 
            }
        }

        /// <summary>
        /// Seeds FileName for the file dialogs and SelectedPath for the folder dialog.
        /// </summary>
        string _defaultPath;
        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.DisplayName("Default Path")]
        [System.ComponentModel.Description("The path that the browser dialog will default to if specified.")]
        [System.ComponentModel.Editor(typeof(ScriptStudio.Core.Design.PropertyEditors.FolderEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string DefaultPath
        {
            get { return _defaultPath; }
            set 
            {
                TaskCore.AddUndoPropertyChangedItem("DefaultPath", this, _defaultPath, value); 
                _defaultPath = value; 
            }
        }
        
        #region "Constructors"

        public FileSystemBrowserTask()
        {
            CommonConstructor();
        }

        void CommonConstructor()
        {
            
        }
        #endregion

        #region "ISerializable Implementation"

        protected FileSystemBrowserTask(SerializationInfo info, StreamingContext context)
        {
            CommonConstructor();



            string version = info.GetString("FileSystemBrowserTaskVersion");

            switch (version)
            {
                case _version:
                    {
                        // TaskCore is restored before the property assignments below because each
                        // setter calls TaskCore.AddUndoPropertyChangedItem.
                        TaskCore = (ITaskCore)info.GetValue("TaskCore", typeof(ITaskCore));
                        this.FileSystemBrowserType = (FileSystemBrowserType)info.GetValue("FileSystemBrowserType", typeof(FileSystemBrowserType));
                        this.ResultVariable = info.GetString("ResultVariable");
                        this.DialogResult = (DialogResult)info.GetValue("DialogResult", typeof(DialogResult));
                        this.DialogResultVariable = info.GetString("DialogResultVariable");
                        this.ErrorOnUserCancel = info.GetBoolean("ErrorOnUserCancel");
                        this.DefaultPath = info.GetString("DefaultPath");
                        break;
                    }
                default: { throw new SerializationException("Version not recognized"); }
            }
        }


        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Each key written here is read back by the deserializing constructor under the same
            // name.
            info.AddValue("FileSystemBrowserTaskVersion", _version);
            info.AddValue("TaskCore", TaskCore);
            info.AddValue("FileSystemBrowserType", this.FileSystemBrowserType);
            info.AddValue("ResultVariable", ResultVariable);
            info.AddValue("DialogResult", DialogResult);
            info.AddValue("DialogResultVariable", DialogResultVariable);
            info.AddValue("ErrorOnUserCancel", ErrorOnUserCancel);
            info.AddValue("DefaultPath", DefaultPath);
        }

        #endregion

        #region "ITaskImplementation Implementation"
        public void Run()
        {
            // What fails on the dialog's thread fails the task, as it would on this one.
            System.Runtime.ExceptionServices.ExceptionDispatchInfo dialogException = null;
            // The lambda writes dialogException, and Run reads it only after Join has returned.
            Thread windowsFormThread = new Thread(() =>
            {
                try
                {
                    RunThreadProc();
                }
                catch (Exception exception)
                {
                    dialogException = System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(exception);
                }
            });
            // Windows Forms common dialogs need a single-threaded apartment, and the apartment
            // state must be set before Start.
            windowsFormThread.SetApartmentState(ApartmentState.STA);

            windowsFormThread.Start();
            // Blocks the script until the user closes the dialog and the thread ends.
            windowsFormThread.Join();
            if (dialogException != null)
            {
                // ExceptionDispatchInfo.Throw rethrows the original exception and keeps its
                // original stack trace.
                dialogException.Throw();
            }
            
            // DialogResultVariable is optional. When it is set, it receives the DialogResult enum
            // value itself, for example DialogResult.Cancel.
            if (!string.IsNullOrEmpty(this.DialogResultVariable))
            {
                this.TaskCore.SetVariable(this.DialogResultVariable, this.DialogResult);
            }

            // Only Cancel counts as a user cancel. For example, Cancel with ErrorOnUserCancel
            // false sets SucceededFalse, while OK leaves RunResult as the task core already has
            // it.
            if (this.DialogResult == System.Windows.Forms.DialogResult.Cancel && this.ErrorOnUserCancel)
            {
                throw new InvalidOperationException("User cancelled.");
            }
            else if(this.DialogResult == System.Windows.Forms.DialogResult.Cancel)
            {
                this.TaskCore.RunResult = RunResult.SucceededFalse;
            }
        }

        /// <summary>
        /// Runs on the STA thread started by Run, which rethrows an exception thrown here.
        /// </summary>
        void RunThreadProc()
        {
            CommonDialog dialog;
            // Each browser type maps to one dialog class. The second switch below casts back to
            // the same class to read the path, so the two switches must stay in step.
            switch (this.FileSystemBrowserType)
            {
                case FileSystemBrowserType.OpenFile: 
                    {
                        dialog = new OpenFileDialog() { FileName = this.DefaultPath };
                        break;
                    }
                case FileSystemBrowserType.SaveFile: 
                    {
                        dialog = new SaveFileDialog() { FileName = this.DefaultPath };
                        break; 
                    }
                case FileSystemBrowserType.BrowseFolders: 
                    {
                        dialog = new FolderBrowserDialog() { SelectedPath = this.DefaultPath, ShowNewFolderButton = true }; 
                        break; 
                    }
                default: 
                    { 
                        throw new NotSupportedException(); 
                    }
            }

            // Blocks only this STA thread; Run meanwhile waits in Join.
            var result = dialog.ShowDialog();

            // Stored before any path is written, so Run sees the result even when no
            // ResultVariable is set.
            this.DialogResult = result;
            // Any result other than Cancel, such as OK, counts as a selection and writes the path.
            if (result != DialogResult.Cancel)
            {
                // ResultVariable is optional; when it is empty, only the dialog result is
                // reported.
                if (!string.IsNullOrEmpty(ResultVariable))
                {
                    switch (this.FileSystemBrowserType)
                    {
                        case FileSystemBrowserType.OpenFile:
                            {
                                var openFileDialog = (dialog as OpenFileDialog);
                                this.TaskCore.SetVariable(this.ResultVariable, openFileDialog.FileName);
                                break;
                            }
                        case FileSystemBrowserType.SaveFile:
                            {
                                var saveFileDialog = (dialog as SaveFileDialog);
                                this.TaskCore.SetVariable(this.ResultVariable, saveFileDialog.FileName);
                                break;
                            }
                        case FileSystemBrowserType.BrowseFolders:
                            {
                                var folderBrowserDialog = (dialog as FolderBrowserDialog);
                                this.TaskCore.SetVariable(this.ResultVariable, folderBrowserDialog.SelectedPath);
                                break;
                            }
                        default:
                            {
                                throw new NotSupportedException();
                            }
                    }                
                }
            }
            // Reached only when nothing above has thrown.
            dialog.Dispose();
        }

        public void Initialize(ITaskCore taskCore)
        {
            // Must be called before any property setter or Run, because both go through TaskCore.
            this.TaskCore = taskCore;
        }

        /// <summary>
        /// DialogResult from the last run is kept here until the next run overwrites it.
        /// </summary>
        public void Reset()
        {
            
        }
        #endregion

    }
}
