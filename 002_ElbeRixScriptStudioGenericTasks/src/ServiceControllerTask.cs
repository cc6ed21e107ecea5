/*
 * Starts, stops, pauses, continues or reports a Windows service through
 * System.ServiceProcess.ServiceController, locally or on the machine named in MachineName. Run
 * validates the names and refreshes the controller. The chosen action issues its command unless
 * the service is already in the target state, then jumps to the GetStatus branch. That branch can
 * wait for the target state and writes the status name into a host variable. Settings round-trip
 * through binary serialization under a version tag, and TaskCore must be set before any
 * undo-recording setter runs.
 */
using System;
using System.Text;
using ElbeRix.ScriptStudio.Core.Tasks;
using ElbeRix.ScriptStudio.Core.Design.PropertyEditors;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Security.Permissions;



namespace ElbeRix.ScriptStudio.GenericTasks
{
	[Serializable]
	public class ServiceControllerTask : ITaskImplementation, ISerializable
	{
		#region Class Constructors and Initialization
		public ServiceControllerTask()
		{
			CommonConstructor();
		}

		/// <summary>
		/// Shared by both constructors so setup placed here also applies to deserialized tasks; its
		/// body is empty.
		/// </summary>
		private void CommonConstructor()
		{
		}
		#endregion

		#region Serialization and Versioning Code
		/// <summary>
		/// Stored as ServiceControllerTaskVersion; the deserialization constructor rejects any
		/// other tag with SerializationException.
		/// </summary>
		private const string _version = "1";
		/// <summary>
		/// TaskCore is restored first because every property setter except Action's records undo
		/// through it. CommandlineArguments comes back as a string array, or null if none was
		/// stored.
		/// </summary>
		protected ServiceControllerTask(SerializationInfo info, StreamingContext context)
		{
			CommonConstructor();
			string versionNumber = info.GetString("ServiceControllerTaskVersion");
			switch (versionNumber)
			{
				case "1":
					this.TaskCore = (ITaskCore)info.GetValue("TaskCore", typeof(ITaskCore));
					this.Action = (ServiceControllerAction)info.GetValue("Action", typeof(ServiceControllerAction));
					this.ServiceName = info.GetString("ServiceName");
					this.MachineName = info.GetString("MachineName");
					this.WaitForDesiredStatus = info.GetBoolean("WaitForDesiredStatus");
					this.ResultingStatusVariable = info.GetString("ResultingStatusVariable");
					this.CommandlineArguments = (string[])info.GetValue("CommandlineArguments", typeof(string[]));
					this.NoErrorIfAlreadyInDesiredStatus = info.GetBoolean("NoErrorIfAlreadyInDesiredStatus");
					break;
				default:
					throw new SerializationException("Version not recognized");
			}
		}

		/// <summary>
		/// Key names and types must match those read by the protected constructor for version "1".
		/// </summary>
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("ServiceControllerTaskVersion", _version);
			info.AddValue("TaskCore", this.TaskCore);
			info.AddValue("Action", this.Action);
			info.AddValue("ServiceName", this.ServiceName);
			info.AddValue("MachineName", this.MachineName);
			info.AddValue("WaitForDesiredStatus", this.WaitForDesiredStatus);
			info.AddValue("ResultingStatusVariable", this.ResultingStatusVariable);
			info.AddValue("CommandlineArguments", this.CommandlineArguments);
			info.AddValue("NoErrorIfAlreadyInDesiredStatus", this.NoErrorIfAlreadyInDesiredStatus);
		}
		#endregion

		#region ITaskImplementation Members
		/// <summary>
		/// Host services: undo recording in the setters and SetVariable for the resulting status.
		/// </summary>
		private ITaskCore _taskCore;
		internal ITaskCore TaskCore
		{
			get { return _taskCore; }
			set { _taskCore = value; }
		}

		[Browsable(false)]
		public string TaskTypeName
		{
			get
			{
				return "Service Controller";
			}
		}

		[Browsable(false)]
		public string TreePath
		{
			get
			{
				return "Processes";
			}
		}

		/// <summary>
		/// For example, Stop on a running service with WaitForDesiredStatus true issues Stop and
		/// sets expectedStatus to Stopped. It then waits in the GetStatus branch and stores
		/// "Stopped" in the status variable if one is named.
		/// </summary>
		public void Run()
		{
			// This starting value only matters for a GetStatus action, where the wait is skipped;
			// each command case overwrites it with its own target state.
			System.ServiceProcess.ServiceControllerStatus expectedStatus = System.ServiceProcess.ServiceControllerStatus.Running;
			if (string.IsNullOrEmpty(this.ServiceName))
			{
				throw new InvalidOperationException("You must provide a value in the 'Service Name' property for this task to function properly.");
			}
			// Only GetStatus requires the variable; after a command it is optional and the write
			// is skipped when empty.
			if ((Action == ServiceControllerAction.GetStatus) && (string.IsNullOrEmpty(this.ResultingStatusVariable)))
			{
				throw new InvalidOperationException("You must provide a variable name in the 'Resulting Status Variable' when this task's 'Action' is 'GetStatus'.");
			}
			System.ServiceProcess.ServiceController sc = new System.ServiceProcess.ServiceController(this.ServiceName);
			// An empty MachineName leaves the controller on the local machine.
			if (!string.IsNullOrEmpty(this.MachineName))
			{
				sc.MachineName = this.MachineName;
			}
			// Refresh so the Status checks below read the current state rather than a cached one.
			sc.Refresh();
			switch (this.Action)
			{
				case ServiceControllerAction.Start:
					// An already running service gets no Start. The task throws unless
					// NoErrorIfAlreadyInDesiredStatus is true, and otherwise still goes on to the
					// wait and status write.
					if (sc.Status == System.ServiceProcess.ServiceControllerStatus.Running)
					{
						if (!this.NoErrorIfAlreadyInDesiredStatus)
						{
							throw new InvalidOperationException("Service is already running");
						}
					}
					else
					{
						// Null or empty arguments fall back to the parameterless Start.
						if ((CommandlineArguments != null) && (CommandlineArguments.Length > 0))
						{
							sc.Start(this.CommandlineArguments);
						}
						else
						{
							sc.Start();
						}
					}
					expectedStatus = System.ServiceProcess.ServiceControllerStatus.Running;
					goto case ServiceControllerAction.GetStatus;
				case ServiceControllerAction.Stop:
					if (sc.Status == System.ServiceProcess.ServiceControllerStatus.Stopped)
					{
						if (!this.NoErrorIfAlreadyInDesiredStatus)
						{
							throw new InvalidOperationException("Service is already stopped");
						}
					}
					else
					{
						sc.Stop();
					}
					expectedStatus = System.ServiceProcess.ServiceControllerStatus.Stopped;
					goto case ServiceControllerAction.GetStatus;
				case ServiceControllerAction.Pause:
					if (sc.Status == System.ServiceProcess.ServiceControllerStatus.Paused)
					{
						if (!this.NoErrorIfAlreadyInDesiredStatus)
						{
							throw new InvalidOperationException("Service is already paused");
						}
					}
					else
					{
						sc.Pause();
					}
					expectedStatus = System.ServiceProcess.ServiceControllerStatus.Paused;
					goto case ServiceControllerAction.GetStatus;
				case ServiceControllerAction.Continue:
					// Continue treats Running as already reached, the same target Start uses.
					if (sc.Status == System.ServiceProcess.ServiceControllerStatus.Running)
					{
						if (!this.NoErrorIfAlreadyInDesiredStatus)
						{
							throw new InvalidOperationException("Service is already Running");
						}
					}
					else
					{
						sc.Continue();
					}
					expectedStatus = System.ServiceProcess.ServiceControllerStatus.Running;
					goto case ServiceControllerAction.GetStatus;
				case ServiceControllerAction.GetStatus:
					// The wait runs only after a command and only when WaitForDesiredStatus is
					// set. This WaitForStatus overload has no timeout, so Run blocks until the
					// service reaches expectedStatus.
					if ((this.WaitForDesiredStatus) && (Action != ServiceControllerAction.GetStatus))
					{
						sc.WaitForStatus(expectedStatus);
					}
					if (string.IsNullOrEmpty(this.ResultingStatusVariable) == false)
					{
						// Refresh again so the stored text reflects the state after the command or
						// wait; it is the enum name, for example "Running" or "StopPending".
						sc.Refresh();
						this.TaskCore.SetVariable(this.ResultingStatusVariable, sc.Status.ToString());
					}
					break;
				default:
					throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Must run before any setter below except Action's, since they dereference TaskCore.
		/// </summary>
		public void Initialize(ITaskCore taskCore)
		{
			this.TaskCore = taskCore;
		}

		/// <summary>
		/// Run keeps no state in fields between calls, so nothing is cleared.
		/// </summary>
		public void Reset()
		{			
		}

		#endregion


		#region Public Properties

		/// <summary>
		/// Auto-property that records no undo entry, unlike the other settings; a new task starts
		/// with the enum value zero.
		/// </summary>
		[Category("Behavior")]
		[Description("The operation that will be performed on the service.")]
		[DisplayName("Action")]
		public ServiceControllerAction Action { get; set; }

		[Category("Behavior")]
		[DisplayName("Service Name")]
		[Description("The name of the service on which the 'Action' will be performed.  Note that this is the actual Windows service name, not the service's display name.  For example, enter 'PlugPlay' here rather than 'Plug and Play'.")]
		public string ServiceName
		{
			get { return this._serviceName; }
			// Records old and new value with TaskCore before storing, as the setters below also
			// do.
			set {
				this.TaskCore.AddUndoPropertyChangedItem("ServiceName", this, _serviceName, value);
				_serviceName = value; }
		}
		private string _serviceName;

		[Category("Behavior")]
		[Description("The name of the machine on which the service operation will be performed.")]
		[DisplayName("Machine Name")]
		public string MachineName
		{
			get { return this._machineName; }
			set {
				this.TaskCore.AddUndoPropertyChangedItem("MachineName", this, _machineName, value);
				_machineName = value; }
		}
		private string _machineName;

		[Category("Behavior")]
		[DisplayName("Wait for Desired Status")]
		[Description("When true (the default), the task will wait until the service reaches the desired state before proceeding to the next task.  When false, the task will issue the command to the service and then proceed to the next task without waiting to determine whether or not the service successfully achieved the new state (for example, a Start command wounld't wait to see if the service successfully started).")]
		public bool WaitForDesiredStatus
		{
			get { return this._waitForDesiredStatus; }
			set {
				this.TaskCore.AddUndoPropertyChangedItem("WaitForDesiredStatus", this, _waitForDesiredStatus, value);
				_waitForDesiredStatus = value; }
		}
		/// <summary>
		/// Defaults to waiting after each command.
		/// </summary>
		private bool _waitForDesiredStatus = true;

		[Category("Behavior")]
		[DisplayName("Resulting Status Variable")]
		[Description("The name of a variable that will contain the status of the service after the task completes.  Note that if the 'WaitForDesiredStatus' property is false, the value in this variable may not reflect the true status of the service immediately after the task completed since the service status may change soon thereafter (for example, the variable may contain 'StartPending' when actually the service achieved the 'Running' status only a millisecond after the task completed.")]
		public string ResultingStatusVariable
		{
			get { return this._resultingStatusVariable; }
			set {
				this.TaskCore.AddUndoPropertyChangedItem("ResultingStatusVariable", this, _resultingStatusVariable, value);
				_resultingStatusVariable = value; }
		}
		private string _resultingStatusVariable;

		/// <summary>
		/// Passed to Start only when non-null and non-empty; other actions ignore it.
		/// </summary>
		[Category("Behavior")]
		[Description("Commandline arguments to send to the service on startup.  This property is only used when the 'Action' property is set to 'Start'.")]
		[DisplayName("Commandline Arguments")]
		public string[] CommandlineArguments
		{
			get { return this._commandlineArguments; }
			set {
				this.TaskCore.AddUndoPropertyChangedItem("CommandlineArguments", this, _commandlineArguments, value);
				_commandlineArguments = value; }
		}
		private string[] _commandlineArguments;

		[Category("Behavior")]
		[Description("When false, the task will error if the action attempts to put the service into a state that it is already in (for example, calling 'Start' on a service that is already running will cause the task to error).  When true (the default), the task will succeeded if this occurs.")]
		[DisplayName("No Error if Already in Desired Status")]
		public bool NoErrorIfAlreadyInDesiredStatus
		{
			get { return this._noErrorIfAlreadyInDesiredStatus; }
			set {
				this.TaskCore.AddUndoPropertyChangedItem("NoErrorIfAlreadyInDesiredStatus", this, _noErrorIfAlreadyInDesiredStatus, value);
				_noErrorIfAlreadyInDesiredStatus = value; }
		}
		/// <summary>
		/// By default, asking for the state the service is already in is not an error.
		/// </summary>
		private bool _noErrorIfAlreadyInDesiredStatus = true;
		#endregion
	}
}
