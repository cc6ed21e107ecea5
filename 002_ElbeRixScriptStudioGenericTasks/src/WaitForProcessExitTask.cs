namespace ElbeRix.ScriptStudio.GenericTasks
{
    using System;
    using System.Text;
    using ElbeRix.ScriptStudio.Core.Tasks;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Security.Permissions;
    using System.Runtime.Serialization;


    /// <summary>
    /// Blocks the running thread until a process given by object or by name exits, or until Timeout
    /// expires.
    /// </summary>
    [Serializable]
    public class WaitForProcessExitTask : ITaskImplementation, ISerializable
    {
        private const string _version = "1";

        #region Private fields

        ITaskCore _taskCore;
        string _process;
        int _timeout;

        #endregion
        #region TaskFramework public properties

        internal ITaskCore TaskCore
        {
            get { return _taskCore; }
            set { _taskCore = value; }
        }

        [Browsable(false)]
        public string TaskTypeName
        {
            get { return "Wait for Process Exit"; }
        }
        [Browsable(false)]
        public string TreePath
        {
            get { return "Processes"; }
        }

        [ExpressionEditorResultType(typeof(Object))]
        [Editor("ElbeRix.ScriptStudio.Core.Design.PropertyEditors.ExpressionEditor,ElbeRix.ScriptStudio.Core", typeof(System.Drawing.Design.UITypeEditor))]
        [ExpressionOverrideAllowed(false)]
        [Category("Behavior")]
        [DisplayName("Process")]
        [Description("Enter the name of a process, an expression that evaluates to the name of a process, or an expression that evaluates to a process object.")]
        public string Process
        {
            get { return _process; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("Process", this, _process, value);
                _process = value;
            }
        }

        [Description("Time in milliseconds that the task will wait for the process to exit before giving up.")]
        public int Timeout
        {
            get { return _timeout; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("Timeout", this, _timeout, value);
                _timeout = value;
            }
        }

        #endregion
        #region Constructors

        public WaitForProcessExitTask()
        {
            CommonConstructor();
        }
        private void CommonConstructor()
        {
        }

        #endregion
        #region Serialization
        /// <summary>
        /// Timeout is read back where the stream holds it; a task saved without it waits with no
        /// limit.
        /// </summary>
        protected WaitForProcessExitTask(SerializationInfo info, StreamingContext context)
        {
            // this constructor uses properties; call Common Constructor first
            CommonConstructor();

            string infoVersion = info.GetString("WaitForProcessExitTaskVersion");

            if (infoVersion != null && infoVersion == _version)
            {
                TaskCore = (ITaskCore)info.GetValue("TaskCore", typeof(ITaskCore));

                // The Process setter records an undo item through TaskCore, so TaskCore must be
                // assigned first.
                Process = info.GetString("Process");
                foreach (SerializationEntry entry in info)
                {
                    if (entry.Name == "Timeout")
                        _timeout = (int)entry.Value;
                }
            }
            else
            {
                throw new SerializationException("Version not recognized");
            }
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("WaitForProcessExitTaskVersion", _version);

            info.AddValue("TaskCore", TaskCore);
            info.AddValue("Process", Process);
            info.AddValue("Timeout", Timeout);
        }
        #endregion
        #region ITaskImplementation Members

        public void Run()
        {
            if (String.IsNullOrEmpty(this.Process))
                throw new InvalidOperationException("You must supply a value in the 'Process' property for this task to function properly.");

            Process processObject = null;
            string processName = null;

            bool processFound = false;
            bool success = false;

            // first check to see if expression returns a Process object
            try
            {
                // An expression yielding anything other than a Process becomes null here and falls
                // through to the name lookup.
                processObject = TaskCore.EvaluateExpression<object>(this.Process) as Process;

                if (processObject != null)
                {
                    processFound = true;
                    success = WaitForProcessExit(processObject);
                }
            }
            // if Flee doesn't understand the expression, move on to next attempt
            catch (Flee.PublicTypes.ExpressionCompileException)
            {
            }

            // if couldn't get the Process object, see if expression returns either a process name 
            // or just a string from which to read the name of the process
            if (!processFound)
            {
                try
                {
                    // When Flee compiles the text, its string result is used as the name.
                    processName = TaskCore.EvaluateExpression<string>(this.Process);
                }
                // if Flee doesn't understand the expression, just treat it as the name of the process
                catch (Flee.PublicTypes.ExpressionCompileException)
                {
                    // Plain text such as notepad does not compile, so the raw property value is
                    // used as the process name.
                    processName = this.Process;
                }

                if (!string.IsNullOrEmpty(processName))
                {
                    // Names are given without the ".exe" extension; zero matches leaves
                    // processFound false.
                    Process[] processes = System.Diagnostics.Process.GetProcessesByName(processName);

                    foreach (Process process in processes)
                    {
                        // if multiple processes match, wait for them all, one after another; once
                        // one has not exited in time the task fails and the rest are not waited on.
                        success = (success || !processFound) && this.WaitForProcessExit(process);
                        processFound = true;
                    }
                }
            }

            if (!processFound)
                throw new InvalidOperationException("The value provided in the 'Process' property does not evaluate to a process object or name, nor does it contain the name of a currently running process.");

            if (!success)
                throw new InvalidOperationException("The process did not exit within the timeout period specified.");
        }
        private bool WaitForProcessExit(Process process)
        {
            // until this returns, thread is waiting for the exit of the process; if task reruns (in case of a 'while' scenario),
            // thread will block again.

            // Normal exit = true; timeout = false;

            bool success = true;

            // Zero or a negative value means wait with no limit, so this method then always
            // returns true.
            if (this.Timeout > 0)
            {
                success = process.WaitForExit(this.Timeout);
            }
            else
            {
                process.WaitForExit();
            }

            return success;
        }

        public void Initialize(ITaskCore taskCore)
        {
            this.TaskCore = taskCore;
        }

        public void Reset()
        {
        }

        #endregion
    }
}
