/*
 * Binds one task property to an expression's text. Setting the descriptor copies its name, type
 * and display name into plain fields; only those copies and the text are serialized. After
 * deserialization the descriptor is null, and SetValue finds it again by matching both name and
 * type among the task's expression-capable properties. Changes to the descriptor and the text
 * raise PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Runtime.Serialization;
using ElbeRix.ScriptStudio.Core.Serialization;
using ElbeRix.ScriptStudio.Core.Tasks;

namespace ElbeRix.ScriptStudio.Core.Expressions
{
	[Serializable]
	public class Expression : ISerializable, INotifyPropertyChanged
	{
		/// <summary>
		/// Written as the version tag; the deserializing constructor accepts only this value and
		/// throws SerializationException for any other.
		/// </summary>
		const string _version = "1";

		PropertyDescriptor _property = null;

		/// <summary>
		/// The setter dereferences value, so null throws NullReferenceException.
		/// </summary>
		PropertyDescriptor Property
		{
			get
			{
				return this._property;
			}
			set
			{
				PropertyDescriptor oldVal = this._property;
				this._property = value;
				this.PropertyName = this._property.Name;
				this.PropertyType = this._property.PropertyType;
				this.DisplayName = this._property.DisplayName;
                // Re-setting the same descriptor refreshes the copied fields without raising the
                // event.
                if ( object.ReferenceEquals( oldVal, this._property ) == false )
				{
					this.OnPropertyChanged( "Property" );
				}
			}
		}

		public string PropertyName
		{
			get
			{
				return this._propertyName;
			}
			private set
			{
				this._propertyName = value;
			}
		}
		string _propertyName = null;

		public string DisplayName
		{
			get
			{
				return this._displayName;
			}
			private set
			{
				this._displayName = value;
			}
		}
		string _displayName = null;

		public Type PropertyType
		{
			get
			{
				return this._propertyType;
			}
			private set
			{
				this._propertyType = value;
			}
		}
        Type _propertyType = null;

        public string ExpressionText
		{
			get
			{
				return this._expressionText;
			}
			private set
			{
				string oldVal = this._expressionText;
				this._expressionText = value;
				// Compares by value, so assigning equal text raises no event.
				if ( oldVal != this._expressionText )
				{
					this.OnPropertyChanged( "ExpressionText" );
				}
			}
		}
		string _expressionText = "";

		public Expression( PropertyDescriptor property, string expressionText )
		{
			this.CommonConstructor();
			this.Property = property;
			this.ExpressionText = expressionText;
		}

		private void CommonConstructor()
		{
		}

		public override string ToString()
		{
			return string.Format( "{0} = {1}", this.PropertyName, this.ExpressionText );
		}

		/// <summary>
		/// Resolves the descriptor lazily on the first call and keeps it afterwards. E.g. an
		/// expression saved for "Timeout" of Int32 matches only a property with that name and that
		/// type; the same name typed Int64 fails and throws.
		/// </summary>
		public void SetValue( ITaskCore component, object value )
		{
            if ( this.Property == null )
            {
                // The cast requires a TaskCore; other ITaskCore types throw InvalidCastException.
                TaskCore tc = (TaskCore) component;
                PropertyDescriptorCollection pdc = tc.PropertiesThatCanHaveAnExpression;
                foreach ( PropertyDescriptor pd in pdc )
                {
                    if ( pd.Name == this.PropertyName && pd.PropertyType == this.PropertyType )
                    {
                        this.Property = pd;
                        break;
                    }
                }
            }
            if ( this.Property == null )
            {
                throw new InvalidOperationException( string.Format( "The task has no property '{0}' of type '{1}' for the expression '{2}'.", this.PropertyName, this.PropertyType, this.ExpressionText ) );
            }
            this.Property.SetValue( component, value );
		}

		#region ISerializable Members

		/// <summary>
		/// Sets the fields through their private setters and leaves Property null; no subscribers
		/// exist yet, so the ExpressionText event does nothing.
		/// </summary>
		protected Expression( SerializationInfo info, StreamingContext context )
		{
			this.CommonConstructor();

			string version = info.GetString( "ExpressionVersion" );
			switch ( version )
			{
				case _version:

					this.ExpressionText = info.GetString( "ExpressionText" );
					this.PropertyName = info.GetString( "PropertyName" );
					this.PropertyType = (Type) info.GetValue( "PropertyType", typeof( Type ) );
					this.DisplayName = info.GetString( "DisplayName" );

					break;

				default:
                    throw new SerializationException( "Version not recognized" );
			}
		}

		[System.Security.Permissions.SecurityPermissionAttribute( System.Security.Permissions.SecurityAction.Demand,
			SerializationFormatter = true )]
		public void GetObjectData( SerializationInfo info, StreamingContext context )
		{
            ProgramSerialization.HandleStandardSerializationSteps( info, context );
            info.AddValue( "ExpressionVersion", _version );
			info.AddValue( "ExpressionText", this.ExpressionText );
			info.AddValue( "PropertyName", this.PropertyName );
			// The key names must match the ones read back in the deserializing constructor.
			info.AddValue( "PropertyType", this.PropertyType );
			info.AddValue( "DisplayName", this.DisplayName );
		}

		#endregion

		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Checks for null first, because the event has no subscribers until someone attaches.
		/// </summary>
		protected void OnPropertyChanged( string name )
		{
			if ( this.PropertyChanged != null )
			{
				PropertyChangedEventArgs args = new PropertyChangedEventArgs( name );
				this.PropertyChanged( this, args );
			}
		}

		#endregion
	}
}
