using System;
using System.Text;
using ElbeRix.ScriptStudio.Core.Tasks;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Drawing.Design;
using ElbeRix.ScriptStudio.Core.Design.PropertyEditors;
using System.IO;

namespace ElbeRix.ScriptStudio.GenericTasks
{
    /// <summary>
    /// Reads a whole text file into a script variable.
    /// </summary>
    [Serializable]
    public class ReadFileTask : ITaskImplementation, ISerializable
    {

        #region Declarations
        #region Version
        private const String _version = "1";
        #endregion

        #region State Information
        private ITaskCore _taskCore;
        #endregion

        #region Public Methods
        internal ITaskCore TaskCore
        {
            get
            {
                return _taskCore;
            }
            set { _taskCore = value; }
        }

        public ReadFileTask()
        {
            CommonConstructor();
        }

        private void CommonConstructor()
        {
        }

        #endregion

        #endregion

        #region Configuration Properties

        #region Property TaskTypeName
        [Browsable(false)]
        public string TaskTypeName
        {
            get { return "Read File"; }
        }
        #endregion

        #region TreePath
        [Browsable(false)]
        public string TreePath
        {
            get
            {
                return "File and Registry";
            }
        }
        #endregion

        #region File
        private string _file;
        /// <summary>
        /// Gets or sets the file to read from.
        /// </summary>
        [Category("Behavior")]
        [Editor(typeof(OpenFileEditor), typeof(UITypeEditor))]
        [Description("The full path to the file that will be read.  Note that only text files are supported.")]
        public string File
        {
            get { return _file; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("File", this, _file, value);
                _file = value;
            }
        }
        #endregion

        #region ResultingText
        private string _resultingVariable;
        /// <summary>
        /// Gets or sets the variable where the file contents will be saved.
        /// </summary>
        [Category("Behavior")]
        [DisplayName("Resulting Variable")]
        [Editor(typeof(VariableEditor), typeof(UITypeEditor))]
        [Description("The name of a variable that will contain the contents of the file after the task has completed.")]
        public string ResultingVariable
        {
            get { return _resultingVariable; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("ResultingVariable", this, _resultingVariable, value);
                _resultingVariable = value;
            }
        }
        #endregion

        #endregion

        #region Serialization Support

        // The deserialization ctor *must* be protected to prevent sub-classes from throwing verification
        // exceptions at run time. The ctor also *must* match the signature above.

        protected ReadFileTask(SerializationInfo info, StreamingContext context)
        {
            CommonConstructor();

            string ver = info.GetString("ReadFileTaskVersion");
            switch (ver)
            {
                case "1":
                    // TaskCore is restored first, because the File and ResultingVariable setters
                    // record undo through it.
                    TaskCore = (ITaskCore)info.GetValue("TaskCore", typeof(ITaskCore));
                    File = info.GetString("File");
                    ResultingVariable = info.GetString("ResultingVariable");
                    break;
                default:
                    throw new SerializationException("Version not recognized");
            }
        }

        // Required to ensure that all the necessary properties are serialized correctly.  Note that even
        // if the base class implements ISerializable, classes that extend from it *must* still implement
        // ISerializable since it is an interface.  The Attribute is required to ensure that the serialization
        // formatter that is used also has the necessary permissions so that it doesn't complain during the
        // serialization of the class instance.

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("ReadFileTaskVersion", _version);
            info.AddValue("TaskCore", TaskCore);
            info.AddValue("File", File);
            info.AddValue("ResultingVariable", ResultingVariable);
        }

        #endregion

        #region Task Execution
        /// <summary>
        /// The required Run method for all ITask classes.  This is where the you put the code that
        /// actually performs the work of your task.  The method body is only called when the task
        /// executes.
        /// </summary>
        public void Run()
        {
            // Both File and ResultingVariable are required. Missing values fail before the file is
            // touched.
            if (string.IsNullOrEmpty(this.File))
            {
                throw new InvalidOperationException("You must provide a value in the 'File' property for this task to function properly.");
            }
            if (string.IsNullOrEmpty(this.ResultingVariable))
            {
                throw new InvalidOperationException("You must provide a value in the 'ResultingVariable' property for this task to function properly.");
            }

            // StreamReader detects a byte-order mark and otherwise reads the file as UTF-8. A
            // missing file or path throws from here.
            using (StreamReader reader = new StreamReader(this.File))
            {
                // The whole file is loaded into memory as a single string.
                string text = reader.ReadToEnd();
                this.TaskCore.SetVariable(this.ResultingVariable, text);
            }
        }

        public void Initialize(ITaskCore taskCore)
        {
            // This gives us internal access to the TaskCore.
            this.TaskCore = taskCore;
        }

        public void Reset()
        {
            // no stateful data
        }

        #endregion
    }
}
