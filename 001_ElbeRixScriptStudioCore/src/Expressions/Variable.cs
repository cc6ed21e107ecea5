/*
 * Models a named, typed, scoped script variable with a current value and a default value. Property
 * setters raise PropertyChanged only when a value actually changes, and setting DefaultValue also
 * resets Value to it. Names are checked against an identifier pattern on every assignment. Data
 * types are stored as strings and resolved to a Type on demand. Custom serialization writes a
 * version tag and the defining fields, not the current value, so a deserialized variable starts at
 * its default.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Text.RegularExpressions;
using ElbeRix.ScriptStudio.Core.Serialization;
using ElbeRix.ScriptStudio.Core.Exceptions;

namespace ElbeRix.ScriptStudio.Core.Expressions
{
	[Serializable()]
	[DebuggerDisplay("Name: {Name}, Value: {Value}, Type: {DataType}, Scope: {VariableScope}")]
	public class Variable : IComparable<Variable>, ISerializable, INotifyPropertyChanged
	{
		/// <summary>
		/// Builds a variable without setting DefaultValue, so Value stays null; ValidateValue uses
		/// it to hold a candidate value.
		/// </summary>
		private Variable(string name, string dataType, VariableScope variableScope)
		{
			CommonConstructor();
			this.Name = name;
			this.DataType = dataType;
			this.VariableScope = variableScope;
		}

		/// <summary>
		/// The DefaultValue assignment also sets Value, so a new variable starts with its default
		/// as its current value.
		/// </summary>
		public Variable(string name, string dataType, VariableScope variableScope, object defaultValue)
		{
			CommonConstructor();
			this.Name = name;
			this.DataType = dataType;
			this.VariableScope = variableScope;
			this.DefaultValue = defaultValue;
		}

		private void CommonConstructor()
		{
			
		}

		/// <summary>
		/// Accepts identifiers that start with a letter or underscore and continue with letters,
		/// digits or underscores: "_x1" and "count" pass, while "1x" and "a-b" fail.
		/// </summary>
		private static Regex _variableNameRegex = new Regex(@"^[a-zA-Z_]+[a-zA-Z0-9_]*$", RegexOptions.Compiled | RegexOptions.ExplicitCapture | RegexOptions.IgnoreCase | RegexOptions.CultureInvariant); 
		private static Regex VariableNameRegex
		{
			get { return _variableNameRegex; }			
		}

		#region Properties
		private string _name;
		public string Name
		{
			get { return _name; }
			private set 
            {
                string oldValue = _name;
                // Validation runs before the field changes, so an invalid name throws and leaves
                // the previous name in place.
                ValidateName(value);
                _name = value;
                if (oldValue != _name)
                {
                    OnPropertyChanged("Name");                    
                }
            }
		}

		private string _dataType;
		public string DataType
		{
			get { return _dataType; }
			private set
			{
				string oldValue = _dataType;
				_dataType = value;
				if (oldValue != _dataType)
				{
					OnPropertyChanged("DataType");
				}				
			}
		}

		/// <summary>
		/// A DataType without a dot is prefixed with "System.", so "Int32" resolves to
		/// System.Int32; a name that Type.GetType cannot find, such as "Foo", falls back to Object.
		/// </summary>
		public Type DataTypeAsIntegralType
		{
			get 
			{
				Type type;
				if (DataType.Contains("."))
				{
					type = System.Type.GetType(DataType);
				}
				else
				{
					type = System.Type.GetType("System." + DataType);
				}
				
				//If we did not find the type, we return it as an object
				if (type == null && !string.IsNullOrEmpty(DataType))
				{
					type = typeof(System.Object);
				}

				return type; 
			}			
		}

		private string _variableScope;
		public string VariableScopeAsString
		{
			get { return _variableScope; }
			internal set
			{
				string oldValue = _variableScope;
				_variableScope = value;
				if (oldValue != _variableScope)
				{
					OnPropertyChanged("VariableScope");
				}
			}
		}

		public VariableScope VariableScope
		{
			// Parses the stored string case-insensitively on every read, so a string that is not a
			// VariableScope name makes this getter throw.
			get { return (VariableScope)Enum.Parse(typeof(VariableScope), this.VariableScopeAsString, true); }
			// Writes the field directly rather than through VariableScopeAsString, so this setter
			// raises no PropertyChanged event.
			internal set { _variableScope = value.ToString(); }
		}

		
		private object _value;
		public object Value
		{
			get { return _value; }
			set
			{
				object oldValue = _value;
				_value = value;
				// This compares object references, so assigning a freshly boxed 5 over an existing
				// boxed 5 still counts as a change and raises the event.
				if (oldValue != _value)
				{
					OnPropertyChanged("Value");
				}
			}
		}

		private object _defaultValue;
		public object DefaultValue
		{
			get { return _defaultValue; }
			set
			{
				_defaultValue = value;								
				Value = _defaultValue;
			}
		}

		public bool CreatedAtScriptRuntime { get; internal set; }

		#endregion
		/// <summary>
		/// The pattern must match the whole string, for example "ab" but not "ab c"; a null name
		/// makes Regex.Match throw.
		/// </summary>
		internal static bool IsVariableNameValid(string variableName)
		{
			bool result = false;
			Match m = VariableNameRegex.Match(variableName);
			if (m.Success) result = true;
			
			return result;
		}

		internal void ValidateName(string name)
		{
			bool isValid = Variable.IsVariableNameValid(name);
			if (!isValid) throw new InvalidVariableNameException(this, string.Format("'{0}' is not a valid variable name.", name));
		}

		/// <summary>
		/// This method checks if we can assign this object to this variable
		/// </summary>
		private void ValidateValue(Object value)
		{
			// A null value is accepted without any check. Otherwise the value goes into a
			// one-variable collection under this name, and the expression consisting of just that
			// name is compiled to this variable's type; a compile failure means the value cannot
			// be converted, and it is reported as a VariableException.
			if (value != null)
			{
				VariableCollection variables = new VariableCollection();
				Variable assignmentVariable = new Variable(this.Name, this.DataType, VariableScope.Local);
				// Sets the field directly so that no PropertyChanged event is raised on the
				// throwaway variable.
				assignmentVariable._value = value;
				variables.Add(assignmentVariable);
				bool assignmentSuccessful = false;
				try
				{
					ExpressionUtility.EvaluateExpression(this.DataTypeAsIntegralType, this.Name, variables);
					assignmentSuccessful = true;
				}
				catch (Flee.PublicTypes.ExpressionCompileException)
				{ 
				}

				if (!assignmentSuccessful)
				{
					throw new VariableException(this, string.Format("The value '{0}' of type '{1}' is not a valid value for variable '{2}' of type '{3}'.",
						value, value.GetType().Name, this.Name, this.DataType));
				}
			}
		}

		internal void Reset()
		{
			this.Value = DefaultValue;
		}

		#region ISerializable Members			
		//so we can add override to objects that inherit from this class, we include the following line:
		protected Variable(SerializationInfo info, StreamingContext context)
		{
            CommonConstructor();
			// Reads the version tag first, and only the layout written under _version is accepted.
			// The properties are set through their setters, so the name is validated again and
			// DefaultValue also restores Value.
			string variableVersion = info.GetString("VariableVersion");
			switch (variableVersion)
			{
				case _version:
                    this.Name = info.GetString("Name");
                    this.DataType = info.GetString("DataType");
                    this.VariableScope = (VariableScope)info.GetValue("VariableScope", typeof(VariableScope));
                    this.DefaultValue = info.GetValue("DefaultValue", typeof(Object));
                    this.CreatedAtScriptRuntime = info.GetBoolean("CreatedAtScriptRuntime");
					break; 
				default:
					throw new SerializationException("Version not recognized");
			}
		}

		/// <summary>
		/// Both GetObjectData and the deserialization constructor key on this tag, so changing the
		/// stored fields needs a new tag and a new case.
		/// </summary>
		const string _version = "1";
		[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Value itself is not written, because the constructor rebuilds it from DefaultValue.
			// The keys written here must match those read in the deserialization constructor.
			ProgramSerialization.HandleStandardSerializationSteps(info, context);
			info.AddValue("VariableVersion", _version);
            info.AddValue("Name", this.Name);
            info.AddValue("DataType", this.DataType);
            info.AddValue("VariableScope", this.VariableScope);
            info.AddValue("DefaultValue", this.DefaultValue);
            info.AddValue("CreatedAtScriptRuntime", this.CreatedAtScriptRuntime);
		}
		#endregion

		#region IComparable<Variable> Members

		public int CompareTo(Variable other)
		{
			// Orders variables by name, culture-sensitive and case-sensitive.
			return string.Compare(this.Name, other.Name);
		}
		#endregion

		#region INotifyPropertyChanged Members
		public event PropertyChangedEventHandler PropertyChanged;
		protected void OnPropertyChanged(string name)
		{
			// Copying the delegate to a local keeps a handler removed on another thread between
			// the check and the call from causing a null invocation.
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
			{
				PropertyChangedEventArgs e = new PropertyChangedEventArgs(name);
				handler(this, e);
			}
		}
		#endregion
	}
}
