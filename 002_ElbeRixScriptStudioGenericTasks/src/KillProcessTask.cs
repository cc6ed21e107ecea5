using System;
using System.Text;
using ElbeRix.ScriptStudio.Core.Tasks;
using System.ComponentModel;
using ElbeRix.ScriptStudio.Core.Design.PropertyEditors;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Drawing.Design;
using System.IO;
using System.Diagnostics;
using ElbeRix.ScriptStudio.Core;
using Flee.PublicTypes;
using System.Timers;
using System.ServiceProcess;

namespace ElbeRix.ScriptStudio.GenericTasks
{
    /// <summary>
    /// Design-time task that stops a process. The Process text may be an expression that yields a
    /// Process object, an expression that yields a name, or a plain name. Those forms are tried in
    /// that order.
    /// </summary>
    [Serializable]
    public class KillProcessTask : ITaskImplementation, ISerializable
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
			get { return _taskCore; }
			set { _taskCore = value; }
		}
		#endregion

	#endregion

	#region Configuration Properties

		#region Browsable false

		[Browsable(false)]
		public string TaskTypeName
		{
			get { return "Kill Process"; }
		}

		[Browsable(false)]
		public string TreePath
		{
			get
			{
				return "Processes";
			}
		}

		#endregion

		#region File

        private string _process;
	
		[Category("Behavior")]
		[ExpressionOverrideAllowed(false)]
		[Editor(typeof(ExpressionEditor), typeof(UITypeEditor))]
		[ExpressionEditorResultType(typeof(object))]
		[DisplayName("Process")]
		[Description("Enter the name of a process, an expression that evaluates to the name of a process, or an expression that evaluates to a process object.")]
		public string Process
		{
			get
			{
				return _process;
			}
			set 
			{
				TaskCore.AddUndoPropertyChangedItem("Process", this, _process, value);
				_process = value; 
			}
		}

		#endregion

	#endregion

	#region Serialization Support

		public KillProcessTask()
		{
			CommonConstructor();
		}

		private void CommonConstructor()
		{
		}

		// The deserialization ctor *must* be protected to prevent sub-classes from throwing verification
		// exceptions at run time. The ctor also *must* match the signature above.

		protected KillProcessTask(SerializationInfo info, StreamingContext context)
		{
			CommonConstructor();

			// The version written by GetObjectData picks the read layout. An unknown version fails
			// here rather than loading a task that is partly filled.
			string ver = info.GetString("KillProcessTaskVersion");
			switch (ver)
			{
				case "1":
					// TaskCore must be restored before Process is assigned, because the Process
					// setter records an undo item through TaskCore.
					TaskCore = (ITaskCore)info.GetValue("TaskCore", typeof(ITaskCore));
					Process = info.GetString("Process");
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
			info.AddValue("KillProcessTaskVersion", _version);
			info.AddValue("TaskCore", TaskCore);
			info.AddValue("Process", Process);
		}

	#endregion

	#region Task Execution

		public void Run()
		{
            // A null or empty value is rejected before any expression is evaluated.
            if (string.IsNullOrEmpty(Process))
            {
                throw new InvalidOperationException("You must supply a value in the 'Process' property for this task to function properly.");
            }

            //
            // Assume the string value is actually an expression that evaluates to Process object.
            //
            System.Diagnostics.Process process = null;
            bool success = false;
            try
            {
                // The result is evaluated as object and cast with "as", so a result that is not a
                // Process gives null and falls through to the name lookup below.
                process = TaskCore.EvaluateExpression<object>(Process) as System.Diagnostics.Process;
                if (process != null)
                {
                    // A compile failure is swallowed, so plain process names that are not valid
                    // expressions still reach the name-based path.
                    success = StopProcess(process);
                }
            }
            catch (ExpressionCompileException)
            {
            }
            
            //
            // If the string doesn't evaluate to a proccess object, the string may point to a name of a
            // running process.  Try this.
            //
            if (!success)
            {
                // This is reached when the first pass found no Process object, or could not
                // compile the text.
                string processName;
                try
                {
                    // If the text compiles, its string result is used as the name. If it does not
                    // compile, the raw text is used as written.
                    processName = TaskCore.EvaluateExpression<String>(Process);
                }
                catch (ExpressionCompileException)
                {
                    //the original string value wasnt an expression - use it as the process name
                    processName = Process;
                }
               
                
                if (!string.IsNullOrEmpty(processName))
                {
                    System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcessesByName(processName);
                    // With no running process of that name, success stays false and the final
                    // throw reports it.
                    if (processes.Length > 0)
                    {
                        success = true;
                    }
                    foreach (System.Diagnostics.Process proc in processes)
                    {
                        // Every process with the matching name is stopped, not only the first one.
                        success = success && StopProcess(proc);
                        proc.Dispose();
                    }
                }
            }
            
            // This fails only when neither path stopped anything.
            if (!success)
            { 
                throw new InvalidOperationException("The value provided in the 'Process' property does not evaluate to a process object or name, nor does it contain the name of a currently running process.");
            }

		}

        /// <summary>
        /// Asks the process to close through its main window first. The wait is 10 * 1000 = 10000
        /// ms, and the process is killed only if it is still running after that. This always
        /// returns true.
        /// </summary>
        private bool StopProcess(System.Diagnostics.Process process)
        {
            process.CloseMainWindow();
            process.WaitForExit(10 * 1000);//waitfor 10 seconds for close
            if (!process.HasExited)
                //force kill
                process.Kill(); 
            return true;
        }

		public void Initialize(ITaskCore taskCore)
		{
			// This gives us internal access to the TaskCore.
			TaskCore = taskCore;
		}

		public void Reset()
		{

		}

	#endregion

	}
}
