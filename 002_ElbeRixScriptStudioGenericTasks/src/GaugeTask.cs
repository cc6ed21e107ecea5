using System;
using System.Windows.Forms;
using ElbeRix.ScriptStudio.Core.Tasks;
using System.Runtime.Serialization;
using ElbeRix.ScriptStudio.GenericTasks.Forms;
using System.ComponentModel;

namespace ElbeRix.ScriptStudio.GenericTasks
{
	/// <summary>
	///  Task holding the range and the value shown on a gauge.
	///  This task implements the ITaskImplementation and ISerializable interfaces.
	/// </summary>
	[Serializable, EmbeddedControl(typeof(GaugeControl))]
	public class GaugeTask : ITaskImplementation, ISerializable
	{
		#region File Format Version
		/// <summary>
		/// Stored under "GaugeTaskVersion". The deserializing constructor accepts only the values
		/// it has a case for.
		/// </summary>
		private const string _version = "1";
		#endregion
		
		#region Events
		public event EventHandler ValueChanged;
		#endregion
		
		#region Data Members
		private ITaskCore _taskCore;
		private int _minValue;
		/// <summary>
		/// Defaults give a range of 0 to 100 with the value at 0.
		/// </summary>
		private int _maxValue = 100;
		private int _value;
		#endregion
		
		#region Public Properties

		
		internal ITaskCore TaskCore
		{
			get
			{
				return this._taskCore;
			}
			set
			{
				this._taskCore = value;
			}
		}

		[Browsable(false)]
        public string TaskTypeName
        {
            get
            {
                return "Gauge";
            }
        }

		[Browsable(false)]
		public string TreePath
		{
			get
			{
				return "User Interface";
			}
		}

		/// <summary>
		/// Lowest value that can be set on the gauge
		/// </summary>
		[Category("Behavior"), DisplayName("Min Value"), Description("The lowest value that can be set on the gauge.")]
		public int MinValue
		{
			get
			{
				return this._minValue;
			}
			set
			{
				// The old value is recorded before the field changes, so undo restores the
				// previous number. TaskCore must already be set by Initialize or by
				// deserialization, or this call throws NullReferenceException.
				this.TaskCore.AddUndoPropertyChangedItem(
					"MinValue",
					this,
					this._minValue,
					value);
				this._minValue = value;
				// Raised on every set, even when the stored number does not change.
				if (this.ValueChanged != null) this.ValueChanged(this, new EventArgs());
			}
		}

		/// <summary>
		/// Highest value that can be set on the gauge
		/// </summary>
		[Category("Behavior"), DisplayName("Max Value"), Description("The highest value that can be set on the gauge.")]
		public int MaxValue
		{
			get
			{
				return this._maxValue;
			}
			set
			{
				this.TaskCore.AddUndoPropertyChangedItem(
					"MaxValue",
					this,
					this._maxValue,
					value);
				this._maxValue = value;
				if (this.ValueChanged != null) this.ValueChanged(this, new EventArgs());
			}
		}

		/// <summary>
		/// Value displayed on the gauge
		/// </summary>
		[Category("Behavior"), DisplayName("Value"), Description("The current value displayed on the gauge.")]
		public int Value
		{
			get
			{
				return this._value;
			}
			// Not clamped to MinValue and MaxValue. Any int is stored as given, and MinValue may
			// also exceed MaxValue.
			set
			{
                this.TaskCore.AddUndoPropertyChangedItem(
                    "Value",
                    this,
                    this._value,
                    value);
				this._value = value;
				if (this.ValueChanged != null) this.ValueChanged(this, new EventArgs());
			}
		}
		#endregion
		#region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		public GaugeTask()
		{
			this.CommonConstructor();
		}

		private void CommonConstructor()
		{
		}
		#endregion
		#region Serialization code
		/// <summary>
		/// Deserializing constructor.
		/// </summary>
		protected GaugeTask(SerializationInfo info, StreamingContext context)
		{
			this.CommonConstructor();
			string version = info.GetString("GaugeTaskVersion");
			switch(version) // Enables the class to handle older file format versions
			{
				case "1":


					// TaskCore is restored before the three properties because their setters call
					// it.
					this.TaskCore = (ITaskCore)info.GetValue("TaskCore", typeof(ITaskCore));
					this.MinValue = info.GetInt32("MinValue");
					this.MaxValue = info.GetInt32("MaxValue");
					this.Value = info.GetInt32("Value");
					break;

				default:
					// Versions other than "1" fail the load, so each new _version value needs its
					// own case here.
					throw new System.Runtime.Serialization.SerializationException("Version not recognized");
			}
		}
		
		/// <summary>
		/// Serializing code.
		/// </summary>
		[System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter=true)]
		public void GetObjectData(
			SerializationInfo info, 
			StreamingContext context)
		{
			// These key names must match the ones read in the deserializing constructor.
			info.AddValue("GaugeTaskVersion", _version);

			info.AddValue("TaskCore", this.TaskCore);
			info.AddValue("MinValue", this.MinValue);
			info.AddValue("MaxValue", this.MaxValue);
			info.AddValue("Value", this.Value);

		}
		#endregion
		#region ITaskImplementation Members
		/// <summary>
		/// Task implementation of the "run" action of the task.
		/// </summary> 
		public void Run()
		{
		}

		/// <summary>
		/// This method is called shortly after the instance is created.
		/// </summary>
		public void Initialize(ITaskCore taskCore) 
		{
			TaskCore = taskCore;
		}
		
		public void Reset() 
		{
		}
		#endregion
	}
}
