/*
 * Configures and runs an MSBuild build of one project or solution as a script task, and records
 * its command line and combined output for display. Each editable property records an undo entry
 * through the task core before changing, so Initialize or the deserialization constructor must
 * supply that core before any property is assigned. Run builds the argument string from Target,
 * Configuration and ProjectOrSolution, starts the 2.0 framework MSBuild, and gathers stdout and
 * stderr into one shared buffer. When waiting is on and the build fails with a particular message
 * in its output, the buffer is cleared through Reset and the build runs again with the 3.5
 * MSBuild.
 */
using System;
using System.Text;
using ElbeRix.ScriptStudio.Core.Tasks;
using System.ComponentModel;
using System.IO;
using ElbeRix.ScriptStudio.Core;
using ElbeRix.ScriptStudio.Core.Design.PropertyEditors;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Diagnostics;
using System.Drawing.Design;
using ElbeRix.ScriptStudio.GenericTasks.Forms.PropertyEditors;

namespace ElbeRix.ProcessDesignStudio.GenericTasks
{
    [Serializable]
    public class MSBuildTask : ITaskImplementation, ISerializable
    {
        #region Declarations

        #region Version
        /// <summary>
        /// Written under the key MSBuildTaskVersion; the deserialization constructor accepts only
        /// this value and throws for any other.
        /// </summary>
        private const String _version = "1";
        #endregion

        #region State Information
        private ITaskCore _taskCore;
        /// <summary>
        /// Not part of the serialized data, so a deserialized task starts with this empty buffer,
        /// because field initializers also run in the serialization constructor.
        /// </summary>
        private StringBuilder _buildOutput = new StringBuilder();
        #endregion

        #region Public Methods
        internal ITaskCore TaskCore
        {
            get { return _taskCore; }
            set { _taskCore = value; }
        }

        public MSBuildTask()
        {
            CommonConstructor();
        }

        private void CommonConstructor()
        {
        }

        #region Process implementation

        /// <summary>
        /// The same handler serves both stdout and stderr, so the two streams interleave in arrival
        /// order; the streams call it on their own threads, so each line is added under a lock. At
        /// end of stream e.Data is null, which appends nothing, but a newline is still added.
        /// </summary>
        private void process_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            //note the reset option wants us to delete the length which also removes the current build output string text
            lock (BuildOutput)
            {
                BuildOutput.Append(e.Data);
                BuildOutput.Append(Environment.NewLine);
            }
        }

        #endregion

        #endregion

        #endregion

        #region Configuration Properties

        #region Property TaskTypeName
        [Browsable(false)]
        public string TaskTypeName
        {
            get { return "MSBuild"; }
        }
        #endregion

        #region TreePath
        [Browsable(false)]
        public string TreePath
        {
            get
            {
                return "Build";
            }
        }
        #endregion

        #region BuildOutput
        /// <summary>
        /// Read-only in the designer grid; the text is filled only by the process output handler
        /// while Run is executing.
        /// </summary>
        [ReadOnly(true)]
        [Category("Run Results")]
        [DisplayName("Build Output")]
        [Description("The standard and error output from the process.")]
        public StringBuilder BuildOutput
        {
            get
            {
                return _buildOutput;
            }
            // Assignment happens only inside the class; Reset empties the existing buffer rather
            // than swapping it, so the object locked by the output handler stays the same.
            private set
            {
                _buildOutput = value;
            }
        }
        #endregion

        #region Commandline
        [ReadOnly(true)]
        [Category("Run Results")]
        [DisplayName("Commandline")]
        [Description("The commandline that was executed to launch the process.")]
        public string Commandline { get; set; }
        #endregion

        #region WaitForExit
        [Category("Behavior")]
        [DisplayName("Wait For Build Complete")]
        [Description("A value indicating whether or not the task should wait for MSBuild to finish building before proceeding to the next task.")]
        public bool WaitForExit
        {
            get { return _waitForExit; }
            set
            {
                // The undo entry captures the old and new values before the field changes, and it
                // dereferences TaskCore, so this setter fails if no task core has been set yet.
                TaskCore.AddUndoPropertyChangedItem("WaitForExit", this, _waitForExit, value);
                _waitForExit = value;
            }
        }
        #endregion

        #region ProjectOrSolution
        [Category("Behavior")]
        [Description("The name of the Visual Studio project or solution to build.")]
        [DisplayName("Project or Solution")]
        [Editor(typeof(OpenFileEditor), typeof(UITypeEditor))]
        public string ProjectOrSolution
        {
            get
            {
                return _projectOrSolution;
            }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("ProjectOrSolution", this, _projectOrSolution, value);
                _projectOrSolution = value;
            }
        }
        #endregion

        #region CheckExitCode
        [Category("Behavior")]
        [DisplayName("Check For Error")]
        [Description("A value indicating whether or not the task should check MSBuild's exit code.  If true, the task will fail if MSBuild does not exit with code '0'.")]
        public bool CheckExitCode
        {
            get { return _checkExitCode; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("CheckExitCode", this, _checkExitCode, value);
                _checkExitCode = value;
            }
        }
        #endregion

        #region Configuration
        [Category("Behavior")]
        [Description("The configuration to build.  If this property is left blank, the default project configuration will be built.")]
        [Editor(typeof(MSBuildConfigurationEditor), typeof(UITypeEditor))]
        public string Configuration
        {
            get { return _configuration; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("Configuration", this, _configuration, value);
                _configuration = value;
            }
        }
        #endregion

        #region Target
        [Category("Behavior")]
        [Description("The target to build.  If this property is left blank, the default target will be built.")]
        [Editor(typeof(MSBuildTargetEditor), typeof(UITypeEditor))]
        public string Target
        {
            get { return _target; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("Target", this, _target, value);
                _target = value;
            }
        }
        #endregion

        #region WorkingDirectory
        [Category("Behavior")]
        [DisplayName("Working Directory")]
        [Description("The initial directory in which MSBuild will be started.")]
        [Editor(typeof(FolderEditor), typeof(UITypeEditor))]
        public string WorkingDirectory
        {
            get { return _workingDirectory; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("WorkingDirectory", this, _workingDirectory, value);
                _workingDirectory = value;
            }
        }
        #endregion

        #endregion

        #region Serialization Support

        /// <summary>
        /// These initial values apply to new instances; the deserialization constructor overwrites
        /// each of them from the stored data.
        /// </summary>
        private bool _waitForExit = true;
        private string _projectOrSolution;
        private bool _checkExitCode = true;
        private string _configuration = "Debug";
        private string _target = "Build";
        private string _workingDirectory;

        // The deserialization ctor *must* be protected to prevent sub-classes from throwing verification
        // exceptions at run time. The ctor also *must* match the signature above.

        protected MSBuildTask(SerializationInfo info, StreamingContext context)
        {
            CommonConstructor();

            // An unknown or absent version fails the whole load instead of leaving fields half
            // set.
            string ver = info.GetString("MSBuildTaskVersion");
            switch (ver)
            {
                case "1":
                    // TaskCore must be restored first, because every property setter below calls
                    // AddUndoPropertyChangedItem on it.
                    TaskCore = (ITaskCore)info.GetValue("TaskCore", typeof(ITaskCore));
                    WaitForExit = info.GetBoolean("WaitForExit");
                    ProjectOrSolution = info.GetString("ProjectOrSolution");
                    CheckExitCode = info.GetBoolean("CheckExitCode");
                    Configuration = info.GetString("Configuration");
                    Target = info.GetString("Target");
                    WorkingDirectory = info.GetString("WorkingDirectory");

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
            // The keys written here must match those read in the protected constructor;
            // BuildOutput and Commandline are run results and are not saved.
            info.AddValue("MSBuildTaskVersion", _version);
            info.AddValue("TaskCore", TaskCore);
            info.AddValue("WaitForExit", WaitForExit);
            info.AddValue("ProjectOrSolution", ProjectOrSolution);
            info.AddValue("CheckExitCode", CheckExitCode);
            info.AddValue("Configuration", Configuration);
            info.AddValue("Target", Target);
            info.AddValue("WorkingDirectory", WorkingDirectory);

        }

        #endregion

        #region Task Execution

        /// <summary>
        /// Every run begins with the 2.0 framework MSBuild; the 3.5 one is used only by the retry
        /// inside the private overload.
        /// </summary>
        public void Run()
        {
            Run(DotNetFrameworkVersion.v20);
        }
        private void Run(DotNetFrameworkVersion version)
        {
            Process process = new Process();
            // The framework folder is found next to the system directory, for example
            // C:\Windows\System32 gives C:\Windows\Microsoft.NET\Framework\v2.0.50727\MSBuild.exe.
            string root = Directory.GetParent(Environment.SystemDirectory).FullName;
            switch (version)
            {
                case DotNetFrameworkVersion.v20:
                    root = Path.Combine(root, @"Microsoft.NET\Framework\v2.0.50727\MSBuild.exe");
                    break;
                case DotNetFrameworkVersion.v35:
                    root = Path.Combine(root, @"Microsoft.NET\Framework\v3.5\MSBuild.exe");
                    break;
                default:
                    throw new NotImplementedException();
            }
            process.StartInfo.FileName = root;
            // Shell execution must be off for the standard streams to be redirected.
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.RedirectStandardError = true;
            process.StartInfo.WorkingDirectory = WorkingDirectory;
            // Both streams share one handler, so their lines land in the same buffer in the order
            // they arrive.
            process.OutputDataReceived += new DataReceivedEventHandler(process_OutputDataReceived);
            process.ErrorDataReceived += new DataReceivedEventHandler(process_OutputDataReceived);

            // With the default values the arguments become /target:"Build"
            // /property:Configuration="Debug" followed by the quoted project path; an empty Target
            // or Configuration drops that switch and lets MSBuild use its own default.
            var args = new StringBuilder();

            //
            // Target
            //
            if (!string.IsNullOrEmpty(Target))
            {
                args.Append(@"/target:");
                args.Append(QuoteArgument(Target));
                args.Append(@" ");
            }

            //
            // Configuration
            //
            if (!string.IsNullOrEmpty(Configuration))
            {
                args.Append(@"/property:Configuration=");
                args.Append(QuoteArgument(Configuration));
                args.Append(@" ");
            }

            //
            // Solution name
            //
            args.Append(QuoteArgument(ProjectOrSolution));
            

            // If ProjectOrSolution is null or empty, QuoteArgument returns it unchanged and
            // nothing is added, so MSBuild runs with no project argument.
            process.StartInfo.Arguments = args.ToString();

            // For display only; the path is quoted so a space in the folder name still reads as
            // one token, for example "C:\Windows\Microsoft.NET\Framework\v3.5\MSBuild.exe"
            // /target:"Build" "App.sln".
            this.Commandline = string.Format("\"{0}\" {1}", process.StartInfo.FileName, process.StartInfo.Arguments);

            process.Start();
            // Asynchronous reading can begin only after Start; the handlers were attached earlier
            // so that no line is missed.
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            // When not waiting, Run returns right away, the exit code is never checked, and output
            // keeps arriving in BuildOutput after Run has returned.
            if (WaitForExit)
            {
                process.WaitForExit();
                // The else below belongs to the inner if, so only a nonzero exit code with
                // checking turned on reaches the text test; a failure without that message throws.
                if (CheckExitCode && process.ExitCode != 0)
                    if (this.BuildOutput.ToString().Contains("between versions 7.0 and 9.0"))
                    {
                        //
                        // These are using the .NET Framework v3.5 in isolated mode, so retry the build with
                        // the v3.5 MSBuild.
                        //
                        this.Reset();
                        // Reset first drops the failed run's output and command line, so the
                        // buffer holds only the retry's results.
                        Run(DotNetFrameworkVersion.v35);
                    }
                    else
                    {
                        throw new InvalidOperationException(string.Format("The build failed.  MSBuild exited with code '{0}'.", process.ExitCode));
                    }
            }
        }

        /// <summary>
        /// Quotes a value so that the Windows argument parser reads it back unchanged: backslashes
        /// are counted and written out only when the next character is known. Before a quote they
        /// are doubled and one more escapes the quote, and before the closing quote they are
        /// doubled. For example a"b becomes "a\"b", and C:\Dir\ becomes "C:\Dir\\".
        /// </summary>
        private static string QuoteArgument(string value)
        {
            // Null or empty values come back as they are, without quotes, which lets the caller
            // append nothing.
            if (string.IsNullOrEmpty(value))
                return value;

            var quoted = new StringBuilder("\"");
            int backslashes = 0;
            foreach (char ch in value)
            {
                if (ch == '\\')
                {
                    backslashes++;
                    continue;
                }
                if (ch == '"')
                    quoted.Append('\\', backslashes * 2 + 1);
                else
                    quoted.Append('\\', backslashes);
                quoted.Append(ch);
                backslashes = 0;
            }
            // Only backslashes at the end of the value are left over here, and they are doubled so
            // that the closing quote is not escaped.
            quoted.Append('\\', backslashes * 2);
            quoted.Append('"');
            return quoted.ToString();
        }

        /// <summary>
        /// Must be called before any property is set on a newly constructed task, because the
        /// setters use TaskCore.
        /// </summary>
        public void Initialize(ITaskCore taskCore)
        {
            // This gives us internal access to the TaskCore.
            TaskCore = taskCore;
        }

        public void Reset()
        {

            // Setting Length to zero empties the buffer while keeping the same StringBuilder
            // instance that the output handler locks on.
            BuildOutput.Length = 0;
            Commandline = null;
        }

        #endregion
        
    }
}
