/*
 * Performs one registry operation per Run against a chosen hive and key path, with settings that a
 * designer edits and binary serialization stores under a version tag. Run first checks KeyPath. An
 * outer switch then checks the properties each operation needs and jumps into a nested switch,
 * which dispatches again on the same operation to touch the registry. Reading operations hand
 * their result to the host through TaskCore.SetVariable under ResultingVariable. Initialize must
 * supply TaskCore before RegistryOperation or ResultingVariable is assigned, because their setters
 * record undo entries through it.
 */
using System;
using System.Text;
using ElbeRix.ScriptStudio.Core.Tasks;
using Microsoft.Win32;
using System.ComponentModel;
using ElbeRix.ScriptStudio.GenericTasks.Forms.PropertyEditors;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Security.Permissions;
using ElbeRix.ScriptStudio.Core.Design.PropertyEditors;

namespace ElbeRix.ScriptStudio.GenericTasks
{
	[Serializable]
	public class RegistryTask : ITaskImplementation, ISerializable
	{
		#region Class Constructors and Initialization
		public RegistryTask()
		{
			CommonConstructor();
		}

		/// <summary>
		/// Called by both the public and the deserialization constructor, so any setup placed here
		/// runs for new and restored tasks alike; its body is empty.
		/// </summary>
		private void CommonConstructor()
		{
		}
		#endregion

		#region Internal Methods

		/// <summary>
		/// Maps a RegistryHive value to the matching static root key of Registry. Any value outside
		/// the seven listed hives throws NotImplementedException, so callers never receive a null
		/// root.
		/// </summary>
		internal static RegistryKey GetKeyFromHive(RegistryHive hive)
		{
			RegistryKey result = null;
			switch (hive)
			{
				case RegistryHive.ClassesRoot:
					result = Registry.ClassesRoot;
					break;
				case RegistryHive.CurrentConfig:
					result = Registry.CurrentConfig;
					break;
				case RegistryHive.CurrentUser:
					result = Registry.CurrentUser;
					break;
				case RegistryHive.DynData:
					result = Registry.DynData;
					break;
				case RegistryHive.LocalMachine:
					result = Registry.LocalMachine;
					break;
				case RegistryHive.PerformanceData:
					result = Registry.PerformanceData;
					break;
				case RegistryHive.Users:
					result = Registry.Users;
					break;
				default:
					throw new NotImplementedException();
			}
			return result;
		}

		#endregion

		#region Serialization and Versioning Code
		/// <summary>
		/// GetObjectData writes this as RegistryTaskVersion and the deserialization constructor
		/// checks it; a stream with any other tag fails with SerializationException.
		/// </summary>
		private const string _version = "1";
		/// <summary>
		/// Rebuilds a task from data written by GetObjectData. TaskCore is read first because the
		/// RegistryOperation and ResultingVariable setters call
		/// TaskCore.AddUndoPropertyChangedItem. RegistryValueKind is stored under the key
		/// "DataType", so that name must stay in step with GetObjectData.
		/// </summary>
		protected RegistryTask(SerializationInfo info, StreamingContext context)
		{
			CommonConstructor();
			string versionNumber = info.GetString("RegistryTaskVersion");
			switch (versionNumber)
			{
				case "1":
					this.TaskCore = (ITaskCore)info.GetValue("TaskCore", typeof(ITaskCore));
					this.RegistryOperation = (RegistryOperation)info.GetValue("RegistryOperation", typeof(RegistryOperation));
					this.Hive = (RegistryHive)info.GetValue("Hive", typeof(RegistryHive));
					this.KeyPath = info.GetString("KeyPath");
					this.ValueName = info.GetString("ValueName");
					this.Value = info.GetString("Value");
					this.RegistryValueKind = (RegistryValueKind)info.GetValue("DataType", typeof(RegistryValueKind));
					this.ResultingVariable = info.GetString("ResultingVariable");
					break;
				default:
					throw new SerializationException("Version not recognized");
			}
		}

		/// <summary>
		/// Writes each stored property plus the version tag under fixed key names; names and types
		/// must match what the protected constructor reads for version "1".
		/// </summary>
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("RegistryTaskVersion", _version);
			info.AddValue("TaskCore", this.TaskCore);
			info.AddValue("RegistryOperation", this.RegistryOperation);
			info.AddValue("Hive", Hive);
			info.AddValue("KeyPath", this.KeyPath);
			info.AddValue("ValueName", this.ValueName);
			info.AddValue("Value", this.Value);
			info.AddValue("DataType", RegistryValueKind);
			info.AddValue("ResultingVariable", this.ResultingVariable);
		}
		#endregion

		#region ITaskImplementation Members
		/// <summary>
		/// Host services for the task: undo recording in two setters and SetVariable for results;
		/// set by Initialize or by deserialization.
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
				return "Registry";
			}
		}

		[Browsable(false)]
		public string TreePath
		{
			get
			{
				return "File and Registry";
			}
		}

		/// <summary>
		/// Required properties are checked before the registry is touched. For example, ValueExists
		/// with ValueName "Version" and ResultingVariable "found" passes the outer checks and jumps
		/// to the AddKey label. The nested switch then reads the value and stores true or false in
		/// "found".
		/// </summary>
		public void Run()
		{
			if (string.IsNullOrEmpty(this.KeyPath))
			{
				throw new InvalidOperationException("You must provide a value in the 'Key Path' property for this task to function properly.");
			}
			// This switch only validates. AddKey and DeleteKey need nothing beyond KeyPath, so
			// they enter the shared section directly.
			switch (this.RegistryOperation)
			{
				case RegistryOperation.AddKey:
				case RegistryOperation.DeleteKey:
				
					// Every validated case arrives here through goto case AddKey, so this inner
					// switch, not the outer one, does the registry work.
					switch (this.RegistryOperation)
					{
						case RegistryOperation.AddKey:
							// CreateSubKey opens the key if it exists and creates missing levels
							// of the path otherwise, so adding an existing key succeeds without
							// change.
							using (RegistryKey hiveKey = GetKeyFromHive(this.Hive))
							using (RegistryKey key = hiveKey.CreateSubKey(this.KeyPath))
							{
								key.Close();
							}
							break;
						case RegistryOperation.DeleteKey:
							// DeleteSubKey removes only a key without subkeys; the registry API
							// throws for a key that has children or does not exist.
							using (RegistryKey hiveKey = GetKeyFromHive(this.Hive))
							{
								hiveKey.DeleteSubKey(this.KeyPath);
							}
							break;
						case RegistryOperation.SetValue:
							using (RegistryKey hiveKey = GetKeyFromHive(this.Hive))
							using (RegistryKey key = hiveKey.OpenSubKey(this.KeyPath, true))
							{
								// OpenSubKey returns null for a missing key and is opened writable
								// so SetValue may change it. The key is not created here, so a new
								// path needs AddKey first.
								if (key == null)
									throw new InvalidOperationException("The key could not be opened");
								// Value is always a string and is written with the chosen
								// RegistryValueKind, so the registry API must be able to convert
								// it to that kind. A multi-string value is given as lines and a
								// binary one as hex bytes, for example "01 0A FF".
								object value = this.Value;
								// Multi-string text is split on CRLF or LF and empty lines are
								// kept, so "a\r\nb\n\nc" gives "a", "b", "" and "c". Binary text
								// is split on spaces and commas with empty pieces dropped, and
								// each piece is parsed as base 16. So "01, 0A FF" gives bytes 1,
								// 10 and 255, and a non-hex piece throws FormatException.
								if (this.RegistryValueKind == RegistryValueKind.MultiString)
									value = this.Value.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
								else if (this.RegistryValueKind == RegistryValueKind.Binary)
									value = Array.ConvertAll(this.Value.Split(new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries), hex => Convert.ToByte(hex, 16));
								key.SetValue(ValueName, value, this.RegistryValueKind);
							}
							break;
						case RegistryOperation.DeleteValue:
							using (RegistryKey hiveKey = GetKeyFromHive(this.Hive))
							using (RegistryKey key = hiveKey.OpenSubKey(this.KeyPath, true))
							{
								if (key == null)
									throw new InvalidOperationException("The key could not be opened");
								// RegistryKey.DeleteValue with only a name throws when that value
								// is absent.
								key.DeleteValue(ValueName);
							}
							break;
						case RegistryOperation.QueryValue:
							using (RegistryKey hiveKey = GetKeyFromHive(this.Hive))
							using (RegistryKey key = hiveKey.OpenSubKey(this.KeyPath))
							{
								if (key == null)
									throw new InvalidOperationException("The key could not be opened");
								// A missing value yields DefaultValue, which may be null. A
								// present value keeps the type the registry returns, for example
								// an int for a DWord, rather than a string.
								object result = key.GetValue(ValueName, this.DefaultValue);
								TaskCore.SetVariable(this.ResultingVariable, result);
							}
							break;
						case RegistryOperation.EnumerateKeys:
							using (RegistryKey hiveKey = GetKeyFromHive(this.Hive))
							using (RegistryKey key = hiveKey.OpenSubKey(this.KeyPath))
							{
								if (key == null)
									throw new InvalidOperationException("The key could not be opened");
								// Names of the direct subkeys only, one level deep.
								string[] result = key.GetSubKeyNames();
								TaskCore.SetVariable(this.ResultingVariable, result);
							}
							break;
						case RegistryOperation.EnumerateValues:
							using (RegistryKey hiveKey = GetKeyFromHive(this.Hive))
							using (RegistryKey key = hiveKey.OpenSubKey(this.KeyPath))
							{
								if (key == null)
									throw new InvalidOperationException("The key could not be opened");
								// Value names of this key; a set unnamed default value appears as
								// an empty string.
								string[] result = key.GetValueNames();
								TaskCore.SetVariable(this.ResultingVariable, result);
							}
							break;
						case RegistryOperation.KeyExists:
							using (RegistryKey hiveKey = GetKeyFromHive(this.Hive))
							{
								// Unlike the other reading operations, a missing key is not an
								// error here: OpenSubKey returns null and false is stored.
								bool result = false;
								using (RegistryKey key = hiveKey.OpenSubKey(this.KeyPath))
								{
									if (key != null)
									{
										key.Close();
										result = true;
									}
								}
								TaskCore.SetVariable(this.ResultingVariable, result);
							}
							break;
						case RegistryOperation.ValueExists:
							using (RegistryKey hiveKey = GetKeyFromHive(this.Hive))
							using (RegistryKey key = hiveKey.OpenSubKey(this.KeyPath))
							{
								if (key == null)
									throw new InvalidOperationException("The key could not be opened");
								bool result = false;
								// GetValue returns null only for a missing value, so any stored
								// value, even an empty string, counts as present.
								object tempItem = key.GetValue(this.ValueName);
								if (tempItem != null)
								{
									result = true;
								}
								TaskCore.SetVariable(this.ResultingVariable, result);
							}
							break;
						default:
							throw new NotImplementedException();
					}
					break;
				// ValueExists needs both a value name and a target variable before it joins the
				// shared section.
				case RegistryOperation.ValueExists:
					if (string.IsNullOrEmpty(this.ValueName))
					{
						throw new InvalidOperationException("You must provide a value in the 'Value Name' property for this task to function properly.");
					}
					if (string.IsNullOrEmpty(this.ResultingVariable))
					{
						throw new InvalidOperationException("You must provide a variable name in the 'Resulting Variable' property for this task to function properly.");
					}
					goto case RegistryOperation.AddKey;
				// A non-empty Value is required, so an empty string or zero-length binary value
				// cannot be written.
				case RegistryOperation.SetValue:
					if (string.IsNullOrEmpty(this.ValueName))
					{
						throw new InvalidOperationException("You must provide a value in the 'Value Name' property for this task to function properly.");
					}
					if (string.IsNullOrEmpty(this.Value))
					{
						throw new InvalidOperationException("You must provide a value in the 'Value' property for this task to function properly.");
					}
					goto case RegistryOperation.AddKey;
				case RegistryOperation.DeleteValue:
					if (string.IsNullOrEmpty(this.ValueName))
					{
						throw new InvalidOperationException("You must provide a value in the 'Value Name' property for this task to function properly.");
					}
					goto case RegistryOperation.AddKey;
				case RegistryOperation.QueryValue:
				case RegistryOperation.EnumerateKeys:
				case RegistryOperation.EnumerateValues:
				case RegistryOperation.KeyExists:
					// These four only store a result, so each needs a variable name; KeyExists
					// does not need ValueName.
					if (string.IsNullOrEmpty(this.ResultingVariable))
					{
						throw new InvalidOperationException("You must provide a variable name in the 'Resulting Variable' property for this task to function properly.");
					}
					goto case RegistryOperation.AddKey;
				// Operation values with no case fail here before any registry access.
				default:
					throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Must run before any undo-recording setter, since RegistryOperation and ResultingVariable
		/// dereference TaskCore.
		/// </summary>
		public void Initialize(ITaskCore taskCore)
		{
			this.TaskCore = taskCore;
		}

		/// <summary>
		/// Run stores nothing in fields between calls, so there is nothing to clear.
		/// </summary>
		public void Reset()
		{
		}
		#endregion

		#region Public Properties

		[Category("Behavior")]
		[Description("The registry operation that will be performed.")]
		[DisplayName("Registry Operation")]
		[Editor(typeof(RegistryValueEditor), typeof(UITypeEditor))]
		[ExpressionOverrideAllowed(false)]
		public RegistryOperation RegistryOperation
		{
			get { return this._registryOperation; }
			// Records old and new value for undo before storing, which needs a non-null TaskCore.
			set {
				this.TaskCore.AddUndoPropertyChangedItem("RegistryOperation", this, _registryOperation, value);
				_registryOperation = value; }
		}
		/// <summary>
		/// New tasks start as QueryValue, which needs a ResultingVariable before Run succeeds.
		/// </summary>
		private RegistryOperation _registryOperation = RegistryOperation.QueryValue;

		[Category("Behavior")]
		[Description("The registry hive in which the registry operation will be performed.")]
		[Editor(typeof(RegistryValueEditor), typeof(UITypeEditor))]
		public RegistryHive Hive
		{
			get { return this._hive; }
			// Unlike RegistryOperation, changing the hive records no undo entry.
			set { _hive = value; }
		}
		/// <summary>
		/// GetKeyFromHive turns this into the root key that KeyPath is opened under.
		/// </summary>
		private RegistryHive _hive = RegistryHive.CurrentUser;

		/// <summary>
		/// Relative to the hive root, with backslash-separated levels; Run rejects null or empty.
		/// </summary>
		[Category("Behavior")]
		[DisplayName("Key Path")]
		[Description("The path to the registry key that will be manipulated (based on the 'Registry Operation' property).  This path does not include the registry hive, which is determined by the 'Hive' property.")]
		[Editor(typeof(RegistryValueEditor), typeof(UITypeEditor))]
		public string KeyPath
		{
			get { return this._keyPath; }
			set { _keyPath = value; }
		}
		private string _keyPath;

		[Category("Behavior")]
		[DisplayName("Value Name")]
		[Description("The name of the registry value that will be manipulated (based on the 'Registry Operation' property).")]
		[Editor(typeof(RegistryValueEditor), typeof(UITypeEditor))]
		public string ValueName
		{
			get { return this._valueName; }
			set { _valueName = value; }
		}
		private string _valueName;

		/// <summary>
		/// Only SetValue reads this, and RegistryValueKind decides how the text is converted before
		/// writing.
		/// </summary>
		[Category("Behavior")]
		[DisplayName("Value")]
		[Description("The value that will be written to the registry (only used when 'Registry Operation = SetValue' ).  A MultiString value is given as lines, a Binary value as hex bytes such as 01 0A FF.")]
		[Editor(typeof(RegistryValueEditor), typeof(UITypeEditor))]
		public string Value
		{
			get { return this._value; }
			set { _value = value; }
		}

		private string _value;
		
		/// <summary>
		/// Passed to GetValue by QueryValue only.
		/// </summary>
		[Category("Behavior")]
		[DisplayName("Default Value")]
		[Description("When using the 'QueryValue' operation, the value in this property will be returned if the value is missing from the registry.")]
		[Editor(typeof(RegistryValueEditor), typeof(UITypeEditor))]
		public string DefaultValue
		{
			get { return this._defaultValue; }
			set { _defaultValue = value; }
		}
		private string _defaultValue;

		[Category("Behavior")]
		[DisplayName("Registry Value Kind")]
		[Description("The type of the value that will be saved to the registry value when performing a 'SetValue' operation.")]
		[Editor(typeof(RegistryValueEditor), typeof(UITypeEditor))]
		public RegistryValueKind RegistryValueKind
		{
			get { return this._registryValueKind; }
			set { _registryValueKind = value; }
		}
		/// <summary>
		/// With the default String kind the text is written unchanged.
		/// </summary>
		private RegistryValueKind _registryValueKind = RegistryValueKind.String;

		[Category("Behavior")]
		[DisplayName("Resulting Variable")]
		[Description("The name of a variable that will contain the results of the operation.  This property only applies to the 'QueryValue', 'EnumerateKeys' and 'EnumerateValues' registry operations (as determined by the 'Registry Operation' property).")]
		[Editor(typeof(VariableEditor), typeof(UITypeEditor))]
		[ExpressionOverrideAllowed(false)]
		public string ResultingVariable
		{
			get { return this._resultingVariable; }
			// Read by QueryValue, EnumerateKeys, EnumerateValues, KeyExists and ValueExists; the
			// setter records undo through TaskCore.
			set {
				this.TaskCore.AddUndoPropertyChangedItem("ResultingVariable", this, _resultingVariable, value);
				_resultingVariable = value; }
		}
		private string _resultingVariable;
		#endregion



	}
}
