/*
 * Starts an external program as a script task, configured through designer-edited properties that
 * record each change in the task core's undo list. Run copies the settings into a new Process,
 * records the command line, and starts the process. When waiting is on, it also reads redirected
 * output through the two DataReceived handlers, waits with an optional timeout, and checks the
 * exit code. The captured output and command line are shown as read-only run results; Run adds to
 * them and Reset clears them. The started Process object can be published under a variable name
 * for later tasks.
 */
using System;
using System.Diagnostics;
using System.Security;
using ElbeRix.ScriptStudio.Core;
using ElbeRix.ScriptStudio.Core.Tasks;
using System.ComponentModel;
using System.Drawing.Design;
using ElbeRix.ScriptStudio.Core.Design.PropertyEditors;
using System.Runtime.Serialization;
using System.Text;

namespace ElbeRix.ScriptStudio.GenericTasks
{
    /// <summary>
    /// Public and serializable through ISerializable: it is saved with GetObjectData and restored
    /// through the protected constructor.
    /// </summary>
    [Serializable]
    public class StartProcessTask : ITaskImplementation, ISerializable
    {
        #region Private Variables

        /// <summary>
        /// Written under "StartProcessTaskVersion". Any other stored value makes the
        /// deserialization constructor throw SerializationException.
        /// </summary>
        private const String _version = "1";
        private ITaskCore _taskCore;
        /// <summary>
        /// Passed as ProcessStartInfo.FileName and also quoted into Commandline.
        /// </summary>
        private String _filename;
        private String _workingDirectory;
        private String _arguments;
        private String _domain;
        private String _userName;
        /// <summary>
        /// GetObjectData does not write it, so after loading it stays null until it is assigned
        /// again.
        /// </summary>
        private SecureString _password;
        private Boolean _useShellExecute;
        private ProcessWindowStyle _windowStyle;
        /// <summary>
        /// The defaults are no window, waiting for exit and both streams redirected, with
        /// UseShellExecute false. Process only allows redirection when UseShellExecute is false, so
        /// these defaults work together.
        /// </summary>
        private Boolean _createNoWindow = true;
        private Boolean _checkExitCode;
        private Int32 _successExitCode;
        private Boolean _waitForExit = true;
        /// <summary>
        /// Zero, the field default, means Run waits with no limit.
        /// </summary>
        private Int32 _waitTimeout;
        private Boolean _redirectStandardOutput = true;
        private Boolean _redirectStandardError = true;
        /// <summary>
        /// When null or empty, Run does not publish the Process object.
        /// </summary>
        private String _resultingProcessVariable;
        private String _commandline;
        /// <summary>
        /// Filled by the DataReceived handlers during Run and emptied by Reset. Run itself never
        /// clears it, so output from several runs collects here until Reset is called.
        /// </summary>
        private StringBuilder _standardOutput = new StringBuilder();
        private StringBuilder _errorOutput = new StringBuilder();

        #endregion
        #region Public Properties

        internal ITaskCore TaskCore
        {
            get { return _taskCore; }
            set { _taskCore = value; }
        }

        [Browsable(false)]
        public String TaskTypeName
        {
            get { return "Start Process"; }
        }

        [Browsable(false)]
        public String TreePath
        {
            get { return "Processes"; }
        }

        [Description("The application or document to start.")]
        [Category("Behavior")]
        [Editor(typeof (OpenFileEditor), typeof (UITypeEditor))]
        public String Filename
        {
            get { return _filename; }
            set
            {
                // Each setter passes the old value to the undo list before storing the new one, so
                // TaskCore must already be set.
                TaskCore.AddUndoPropertyChangedItem("Filename", this, _filename, value);
                _filename = value;
            }
        }

        [Description("The initial directory for the process to be started.")]
        [DisplayName("Working Directory")]
        [Editor(typeof (FolderEditor), typeof (UITypeEditor))]
        [Category("Behavior")]
        public String WorkingDirectory
        {
            get { return _workingDirectory; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("WorkingDirectory", this, _workingDirectory, value);
                _workingDirectory = value;
            }
        }

        [Description("The set of command-line arguments to use when starting the application.")]
        [Category("Behavior")]
        public String Arguments
        {
            get { return _arguments; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("Arguments", this, _arguments, value);
                _arguments = value;
            }
        }

        [Description("A value indicating whether to start the process in a new window.")]
        [DisplayName("Create No Window")]
        [Category("Behavior")]
        public Boolean CreateNoWindow
        {
            get { return _createNoWindow; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("CreateNoWindow", this, _createNoWindow, value);
                _createNoWindow = value;
            }
        }

        [Category("Behavior")]
        [Description("A value that identifies the domain to use when starting the process.")]
        public String Domain
        {
            get { return _domain; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("Domain", this, _domain, value);
                _domain = value;
            }
        }

        [Description("The user name to be used when starting the process.")]
        [Category("Behavior")]
        [DisplayName("User Name")]
        public String UserName
        {
            get { return _userName; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("UserName", this, _userName, value);
                _userName = value;
            }
        }

        [Description("A secure string that contains the user password to use when starting the process.")]
        [PasswordPropertyText(true)]
        [Category("Behavior")]
        public SecureString Password
        {
            get { return _password; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("Password", this, _password, value);
                _password = value;
            }
        }

        [Description("A value indicating whether to use the operating system shell to start the process.")]
        [DisplayName("Use Shell Execute")]
        [Category("Behavior")]
        public Boolean UseShellExecute
        {
            get { return _useShellExecute; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("UseShellExecute", this, _useShellExecute, value);
                _useShellExecute = value;
            }
        }

        [DisplayName("Window Style")]
        [Description("The window state to use when the process is started.")]
        [Category("Behavior")]
        public ProcessWindowStyle WindowStyle
        {
            get { return _windowStyle; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("WindowStyle", this, _windowStyle, value);
                _windowStyle = value;
            }
        }

        [DisplayName("Wait For Exit")]
        [Description(
            "A value indicating whether or not the task should wait for the spawned process to exit before proceeding to the next task."
            )]
        [Category("Behavior")]
        public Boolean WaitForExit
        {
            get { return _waitForExit; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("WaitForExit", this, _waitForExit, value);
                _waitForExit = value;
            }
        }

        [DisplayName("Check Exit Code")]
        [Category("Behavior")]
        [Description(
            "A value indicating whether or not the task should check the spawned process's exit code against the 'Success Exit Code' property.  If true, the task will fail if the spawned process's exit code does not match the 'Success Exit Code' property."
            )]
        public Boolean CheckExitCode
        {
            get { return _checkExitCode; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("CheckExitCode", this, _checkExitCode, value);
                _checkExitCode = value;
            }
        }

        [Description(
            "An exit code value (an integer) that indicates a successful result.  This property is only used if the 'Check Exit Code' property is true."
            )]
        [DisplayName("Success Exit Code")]
        [Category("Behavior")]
        public Int32 SuccessExitCode
        {
            get { return _successExitCode; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("SuccessExitCode", this, _successExitCode, value);
                _successExitCode = value;
            }
        }

        [Category("Behavior")]
        [DisplayName("Wait Timeout")]
        [Description(
            "A timeout value in milliseconds to wait for the spawned process to exit.  If the process does not exit in this amount of time, an error will result.  Set this value to 0 to wait forever."
            )]
        public Int32 WaitTimeout
        {
            get { return _waitTimeout; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("WaitTimeout", this, _waitTimeout, value);
                _waitTimeout = value;
            }
        }

        [Category("Behavior")]
        [DisplayName("Redirect Standard Output")]
        [Description(
            "A value that indicates whether the output of an application is written to the Process.StandardOutput stream."
            )]
        public Boolean RedirectStandardOutput
        {
            get { return _redirectStandardOutput; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("RedirectStandardOutput", this, _redirectStandardOutput, value);
                _redirectStandardOutput = value;
            }
        }

        [Description(
            "A value that indicates whether the error output of an application is written to the Process.StandardError stream."
            )]
        [DisplayName("Redirect Standard Error")]
        [Category("Behavior")]
        public Boolean RedirectStandardError
        {
            get { return _redirectStandardError; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("RedirectStandardError", this, _redirectStandardError, value);
                _redirectStandardError = value;
            }
        }

        [Description(
            "The name of a variable that will contain the .NET 'System.Diagnostics.Process' instance.  This variable can be referenced in subsequent tasks to manipulate the process."
            )]
        [DisplayName("Resulting Process Variable")]
        [Category("Behavior")]
        public String ResultingProcessVariable
        {
            get { return _resultingProcessVariable; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("ResultingProcessVariable", this, _resultingProcessVariable, value);
                _resultingProcessVariable = value;
            }
        }

        /// <summary>
        /// These run results have plain setters that add no undo entry, and ReadOnly(true) stops
        /// the grid from editing them. GetObjectData does not save them.
        /// </summary>
        [Category("Run Results")]
        [Description("The commandline that was executed to launch the process.")]
        [DisplayName("Commandline")]
        [ReadOnly(true)]
        public String Commandline
        {
            get { return _commandline; }
            set { _commandline = value; }
        }

        [Description("The standard output from the process.")]
        [DisplayName("Standard Output")]
        [Category("Run Results")]
        [ReadOnly(true)]
        public StringBuilder StandardOutput
        {
            get { return _standardOutput; }
            set { _standardOutput = value; }
        }

        [DisplayName("Error Output")]
        [Description("The error output from the process.")]
        [Category("Run Results")]
        [ReadOnly(true)]
        public StringBuilder ErrorOutput
        {
            get { return _errorOutput; }
            set { _errorOutput = value; }
        }

        #endregion
        #region Constructors

        public StartProcessTask()
        {
            CommonConstructor();
        }

        private void CommonConstructor()
        {
        }

        /// <summary>
        /// TaskCore is restored before the other properties because every setter records an undo
        /// entry through it. The window style is read under the key "ProcessWindowStyle" rather
        /// than the property name, matching the key GetObjectData writes.
        /// </summary>
        protected StartProcessTask(SerializationInfo info, StreamingContext context)
        {
            CommonConstructor();

            String version = info.GetString("StartProcessTaskVersion");

            switch (version)
            {
                case "1":
                    TaskCore = (ITaskCore)
                               info.GetValue("TaskCore", typeof (ITaskCore));
                    Filename = info.GetString("Filename");
                    WorkingDirectory = info.GetString("WorkingDirectory");
                    Arguments = info.GetString("Arguments");
                    CreateNoWindow = info.GetBoolean("CreateNoWindow");
                    Domain = info.GetString("Domain");
                    UserName = info.GetString("UserName");
                    UseShellExecute = info.GetBoolean("UseShellExecute");
                    WindowStyle = (ProcessWindowStyle)
                                  info.GetValue("ProcessWindowStyle", typeof (ProcessWindowStyle));
                    WaitForExit = info.GetBoolean("WaitForExit");
                    CheckExitCode = info.GetBoolean("CheckExitCode");
                    SuccessExitCode = info.GetInt32("SuccessExitCode");
                    WaitTimeout = info.GetInt32("WaitTimeout");
                    ResultingProcessVariable = info.GetString("ResultingProcessVariable");
                    RedirectStandardOutput = info.GetBoolean("RedirectStandardOutput");
                    RedirectStandardError = info.GetBoolean("RedirectStandardError");
                    break;
                default:
                    throw new SerializationException("Version not recognized");
            }
        }

        [System.Security.Permissions.SecurityPermission(
            System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Keys must stay identical to those read in the constructor. Commandline and the two
            // output buffers are not stored.
            info.AddValue("StartProcessTaskVersion", _version);
            info.AddValue("TaskCore", TaskCore);
            info.AddValue("Filename", Filename);
            info.AddValue("WorkingDirectory", WorkingDirectory);
            info.AddValue("Arguments", Arguments);
            info.AddValue("CreateNoWindow", CreateNoWindow);
            info.AddValue("Domain", Domain);
            info.AddValue("UserName", UserName);
            // The password is not stored: it is given again after loading.
            info.AddValue("UseShellExecute", UseShellExecute);
            info.AddValue("ProcessWindowStyle", WindowStyle);
            info.AddValue("WaitForExit", WaitForExit);
            info.AddValue("CheckExitCode", CheckExitCode);
            info.AddValue("SuccessExitCode", SuccessExitCode);
            info.AddValue("WaitTimeout", WaitTimeout);
            info.AddValue("ResultingProcessVariable", ResultingProcessVariable);
            info.AddValue("RedirectStandardOutput", RedirectStandardOutput);
            info.AddValue("RedirectStandardError", RedirectStandardError);
        }

        #endregion
        #region ITaskImplementation Members

        /// <summary>
        /// Builds a new Process on every call from the current properties. No validation is done
        /// here, so invalid settings surface as exceptions from Process itself.
        /// </summary>
        public void Run()
        {
            Process process = new Process();

            process.StartInfo.Arguments = Arguments;
            process.StartInfo.CreateNoWindow = CreateNoWindow;
            process.StartInfo.Domain = Domain;
            process.StartInfo.FileName = Filename;
            process.StartInfo.Password = Password;
            process.StartInfo.UserName = UserName;
            process.StartInfo.UseShellExecute = UseShellExecute;
            process.StartInfo.WindowStyle = WindowStyle;
            process.StartInfo.WorkingDirectory = WorkingDirectory;
            process.StartInfo.RedirectStandardOutput = RedirectStandardOutput;
            process.StartInfo.RedirectStandardError = RedirectStandardError;
            // The handlers are attached before Start, but they fire only after BeginOutputReadLine
            // or BeginErrorReadLine, which Run calls only in the waiting branch.
            process.OutputDataReceived += process_OutputDataReceived;
            process.ErrorDataReceived += process_ErrorDataReceived;

            // Example: Filename notepad.exe and Arguments a.txt give "notepad.exe" a.txt. Null
            // Arguments give the quoted name followed by one space, because String.Format writes
            // null as an empty string.
            Commandline = String.Format("\"{0}\" {1}", process.StartInfo.FileName, process.StartInfo.Arguments);

            // Commandline is set before Start, so it still shows the attempted command if Start
            // throws.
            process.Start();

            // When not waiting, redirected streams are never read, the exit code is never checked,
            // and Run returns right after starting.
            if (WaitForExit)
            {
                // Asynchronous reading begins after Start and before the wait, so the child's
                // output is drained while Run blocks instead of only after the process exits.
                if (RedirectStandardOutput)
                    process.BeginOutputReadLine();

                if (RedirectStandardError)
                    process.BeginErrorReadLine();

                // Zero or any negative timeout means waiting with no limit. A process still running
                // when the timeout ends fails the task.
                if (WaitTimeout > 0)
                {
                    // WaitForExit(int) returns false when the time runs out; the process is left
                    // running when the exception is thrown.
                    if (!process.WaitForExit(WaitTimeout))
                        throw new TimeoutException(
                            String.Format("The process did not exit within {0} ms.", WaitTimeout));
                }
                else
                    process.WaitForExit();

                // ExitCode is read only after the wait has finished. With SuccessExitCode at its
                // default of 0, any nonzero exit fails the task.
                if (CheckExitCode)
                {
                    if (process.ExitCode != SuccessExitCode)
                        throw new InvalidOperationException(
                            String.Format("The process exited with code '{0}'.", process.ExitCode));
                }
            }

            // Published whether or not Run waited, so the variable can hold a process that is
            // still running. Run does not dispose the object.
            if (!String.IsNullOrEmpty(ResultingProcessVariable))
                TaskCore.SetVariable(ResultingProcessVariable, process);
        }

        /// <summary>
        /// Raised on a background thread once per line of error output, with the line ending
        /// already stripped, so one is added back. At end of stream the event arrives with null
        /// Data, which appends nothing but still adds a final newline.
        /// </summary>
        void process_ErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
            ErrorOutput.Append(e.Data);
            ErrorOutput.Append(Environment.NewLine);
        }

        /// <summary>
        /// Works like the error handler, for standard output; it also runs on a background thread
        /// and ends with a null-Data call that leaves a trailing newline.
        /// </summary>
        void process_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            StandardOutput.Append(e.Data);
            StandardOutput.Append(Environment.NewLine);
        }

        /// <summary>
        /// Must run before any property is set, because every public setter of the configuration
        /// goes through TaskCore.
        /// </summary>
        public void Initialize(ITaskCore taskCore)
        {
            TaskCore = taskCore;
        }

        /// <summary>
        /// Clears the run results in place: setting Length to 0 keeps the same StringBuilder
        /// instances that the handlers append to. The published process variable is left as it is.
        /// </summary>
        public void Reset()
        {
            StandardOutput.Length = 0;
            ErrorOutput.Length = 0;
            Commandline = null;
        }

        #endregion
    }
}
