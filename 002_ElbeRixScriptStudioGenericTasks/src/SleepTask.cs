/*
 * Blocks the calling thread for SleepTime milliseconds and, for pauses of at least 500 ms, reports
 * progress through the TimerTick event. A System.Timers.Timer raises those reports on thread-pool
 * threads while Run sleeps. PercentComplete clamps each update to 0–100 and raises TimerTick with
 * the clamped value. After the pause Run throws if GenerateError is set. The SleepTime and
 * GenerateError setters record undo entries through TaskCore, so TaskCore must be assigned first.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Threading;
using System.Timers;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Windows.Forms;
using ElbeRix.ScriptStudio.Core.Tasks;
using SD = System.Drawing.Design;
using ElbeRix.ScriptStudio.Core;
using ElbeRix.ScriptStudio.GenericTasks.Forms;
using ElbeRix.ScriptStudio.Core.Design.PropertyEditors;
using ElbeRix.ScriptStudio.GenericTasks.Forms.PropertyEditors;

namespace ElbeRix.ScriptStudio.GenericTasks {
	/// <summary>
	/// Pauses the program for a given time while reporting progress.
	/// </summary>
	[EmbeddedControl(typeof(SleepProgressControl))]
	[Serializable]
	public class SleepTask : ITaskImplementation, ISerializable {
		const string _version = "1";

		TimerCallback _timerTick;
		public event TimerCallback TimerTick {
			// Add and remove lock on the task instance, so subscribers joining or leaving from
			// different threads don't overwrite each other's change to the delegate.
			add {
				lock (this)
					_timerTick += value;
			}
			remove {
				lock (this)
					_timerTick -= value;
			}
		}

		#region Tasks conventional members

		ITaskCore _taskCore;

		internal ITaskCore TaskCore {
			get { return _taskCore; }
			set { _taskCore = value; }
		}

		[Browsable(false)]
		public string TaskTypeName {
			get { return "Sleep"; }
		}

		[Browsable(false)]
		public string TreePath {
			get { return "Program Flow"; }
		}


		#endregion

		int _sleepTime = 1000;
		[Description("The time in milliseconds that the program will pause before continuing.")]
		[DisplayName("Duration (ms)")]
		[Category("Behavior")]
		public int SleepTime {
			get { return _sleepTime; }
			set {
				TaskCore.AddUndoPropertyChangedItem("SleepTime", this, _sleepTime, value);
				_sleepTime = value;
			}
		}

		bool _generateError = false;
		[DisplayName("Generate Error")]
		[Category("Behavior")]
		[Description("When true, the task will result in an error.  When false, the task will succeeded.  Setting this property to true is typically used for testing and debugging purposes only.")]
		public bool GenerateError {
			get { return _generateError; }
			set {
				TaskCore.AddUndoPropertyChangedItem("GenerateError", this, _generateError, value);
				_generateError = value;
			}
		}

		int _percentComplete;
		/// <summary>
		/// Every assignment, including the += in Run and on the timer thread, raises TimerTick,
		/// even when clamping leaves the value unchanged.
		/// </summary>
		private int PercentComplete {
			get { return _percentComplete; }
			set {
				_percentComplete = value;
				if (_percentComplete > 100)
					_percentComplete = 100;
				if (_percentComplete < 0)
					_percentComplete = 0;
				// Read once: a subscriber may leave on another thread in between.
				var timerTick = _timerTick;
				if (timerTick != null)
					timerTick(_percentComplete);
			}
		}

		System.Timers.Timer _timer;
		private System.Timers.Timer Timer {
			get { return _timer; }
			set { _timer = value; }
		}

		public SleepTask() {
			CommonConstructor();
		}

		void CommonConstructor() {
		}

		protected SleepTask(SerializationInfo info, StreamingContext context) {
			CommonConstructor();

			// GetObjectData writes this same key, so the two must change together.
			string version = info.GetString("TestTaskVersion");
			switch (version) {
				case "1":
					TaskCore = (ITaskCore)info.GetValue("TaskCore", typeof(ITaskCore));
					GenerateError = info.GetBoolean("GenerateError");
					SleepTime = info.GetInt32("SleepTime");
					break;
				default:
					throw new SerializationException("Version not recognized");
			}
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public void GetObjectData(SerializationInfo info, StreamingContext context) {
			info.AddValue("TestTaskVersion", _version);
			info.AddValue("TaskCore", _taskCore);
			info.AddValue("GenerateError", _generateError);
			info.AddValue("SleepTime", _sleepTime);
		}

		public void Run() {
			PercentComplete = 0;
			// Below 500 ms no timer is created, and progress stays at 0 for the whole pause.
			if (SleepTime >= 500) {
				double tenPercent;
				// Integer division gives the tick interval: 15000 ms yields 150 ms ticks of 1%,
				// and 2000 ms yields 200 ms ticks of 10%. Run reports the first step itself, so at
				// 2000 ms the timer reaches 100 after nine ticks.
				if (SleepTime >= 10000) {
					tenPercent = SleepTime / 100;
					PercentComplete += 1;
				} else {
					tenPercent = SleepTime / 10;
					PercentComplete += 10;
				}
				Timer = new System.Timers.Timer(tenPercent);
				Timer.Elapsed += new ElapsedEventHandler(Timer_Elapsed);
				Timer.Start();
			}
			// Sleeps on the caller's thread while the timer keeps firing elsewhere.
			Thread.Sleep(SleepTime);
			if (GenerateError) {
				throw new InvalidOperationException("This task resulted in an error.");
			}
		}

		void Timer_Elapsed(object sender, ElapsedEventArgs e) {
			if (SleepTime >= 10000) {
				PercentComplete += 1;
			} else {
				PercentComplete += 10;
			}
			// Disposing stops further ticks. The step size here uses the same 10000 ms threshold
			// as Run, so the two must stay in step.
			if (PercentComplete >= 100) {
				Timer.Dispose();
			}
		}

		public void Initialize(ITaskCore taskCore) {
			TaskCore = taskCore;
		}

		public void Reset() {
			// Raises TimerTick with 0 so a subscriber can reset its display.
			PercentComplete = 0;
		}

	}

}
