/*
 * A dialog that edits a serialized copy of a Variable's name, data type and default value. The
 * copy fills the fields, and environment or command-line scope makes them read-only. Each field's
 * Validating handler records its error text in the ErrorProvider. IsValid runs all three handlers
 * and reads that text back. On an OK close a valid form replaces Variable with a new one built
 * from the fields; an invalid form cancels the close.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using ElbeRix.ScriptStudio.Core.Serialization;

namespace ElbeRix.ScriptStudio.Core.Expressions
{
	partial class EditVariableForm : Form
	{
		Variable _variable = null;

		/// <summary>
		/// Holds the copy made in PullData until a valid OK replaces it; callers read the result
		/// from here.
		/// </summary>
		internal Variable Variable
		{
			get
			{
				return this._variable;
			}
			private set
			{
				this._variable = value;
			}
		}

		/// <summary>
		/// The handlers report through the ErrorProvider, not through Cancel, so the error-text
		/// checks decide the result.
		/// </summary>
		private bool IsValid
		{
			get
			{
				CancelEventArgs args = new CancelEventArgs();
				// Also trims the name text in place as a side effect.
				this.uxName_Validating( this, args );
				this.uxDataType_Validating( this, args );
				// Runs after the data type check, and marks the value invalid if the data type text
				// names no loadable type.
				this.uxValue_Validating( this, args );
				bool b = true;
				if ( args.Cancel )
				{
					b = false;
				}
				else if ( !string.IsNullOrEmpty( this.uxErrorProvider.GetError( this.uxName ) ) )
				{
					b = false;
				}
				else if ( !string.IsNullOrEmpty( this.uxErrorProvider.GetError( this.uxDataType ) ) )
				{
					b = false;
				}
				else if ( !string.IsNullOrEmpty( this.uxErrorProvider.GetError( this.uxValue ) ) )
				{
					b = false;
				}

				return b;
			}
		}

		public EditVariableForm()
		{
			this.InitializeComponent();
		}

		internal EditVariableForm( Variable variable,
			bool startWithEmptyStringForVariableName )
		{
			this.InitializeComponent();
			this.PullData( variable );

			// Clears only the text box; Variable keeps the source name until a valid OK rebuilds
			// it.
			if ( startWithEmptyStringForVariableName )
			{
				this.uxName.Text = "";
			}
		}

		private void PullData( Variable variable )
		{
			// Working on a copy leaves the caller's variable untouched if the dialog is cancelled.
			Variable v = ProgramSerialization.Clone( variable );
			this.Variable = v;
			this.uxName.Text = v.Name;
			this.uxDataType.Text = v.DataType;
			// A null value leaves the Default Value box empty.
			if ( v.Value != null )
			{
				this.uxValue.Text = v.Value.ToString();
			}
			this.uxScope.Text = v.VariableScope.ToString();
			// Environment and command-line variables are shown read-only; any of those flags locks
			// every field.
			if ( ( v.VariableScope & VariableScope.Environment ) != VariableScope.None ||
				( v.VariableScope & VariableScope.CommandLine ) != VariableScope.None )
			{
				this.uxName.ReadOnly = true;
				this.uxDataType.Enabled = false;
				this.uxScope.ReadOnly = true;
				this.uxValue.ReadOnly = true;
			}
		}

		private void EditVariableForm_FormClosing( object sender, FormClosingEventArgs e )
		{
			if ( this.DialogResult == System.Windows.Forms.DialogResult.OK )
			{
				if ( this.IsValid )
				{
					this.Variable = new Variable( this.uxName.Text, this.uxDataType.Text, this.Variable.VariableScope, null ); //we create a new one because otherwise uxName.Text would not be updated and the value would be the old one. It originates from deserialization.
					Type type = null;
					// A name with a dot is used as is; otherwise "System." is prefixed, e.g.
					// "Int32" becomes "System.Int32". Without an assembly name, Type.GetType
					// searches only the calling assembly and mscorlib.
					if ( this.uxDataType.Text.Contains( "." ) )
					{
						type = Type.GetType( this.uxDataType.Text );
					}
					else
					{
						type = Type.GetType( "System." + this.uxDataType.Text );
					}
					if ( type == null )
					{
						throw new InvalidOperationException( string.Format( "Could not find the type '{0}'.", this.uxDataType.Text ) );
					}
                    // Uses the same conversion IsValid just tried, e.g. "42" with Int32 stores the
                    // int 42; the current culture governs the parsing.
                    this.Variable.DefaultValue = Convert.ChangeType( this.uxValue.Text, type );
                }
                else
				{
					e.Cancel = true;
				}
			}
		}

		private void uxName_Validating( object sender, CancelEventArgs e )
		{
            // Writing the trimmed text back means the stored name never has surrounding spaces.
            this.uxName.Text = this.uxName.Text.Trim();
            bool isValidVariableName = Variable.IsVariableNameValid( this.uxName.Text );
            if ( !isValidVariableName )
			{
				this.uxErrorProvider.SetError( this.uxName, "You must provide a valid variable name." );
				return;
			}
			this.uxErrorProvider.SetError( this.uxName, "" );
		}

		private void uxDataType_Validating( object sender, CancelEventArgs e )
		{
			// With DropDownList style the text is empty only while no item is selected.
			if ( string.IsNullOrEmpty( this.uxDataType.Text ) )
			{
				this.uxErrorProvider.SetError( this.uxDataType, "You must provide a variable data type." );
				return;
			}
			this.uxErrorProvider.SetError( this.uxDataType, "" );
		}

		private void uxValue_Validating( object sender, CancelEventArgs e )
		{
			bool b = false;
			// Built up front so an exception's message can be appended to it.
			string s = string.Format( "You must provide a valid value for your variable's data type ({0}).", this.uxDataType.Text );

			Type type = null;
			if ( this.uxDataType.Text.Contains( "." ) )
			{
				type = Type.GetType( this.uxDataType.Text );
			}
			else
			{
				type = Type.GetType( "System." + this.uxDataType.Text );
			}
			if ( type == null )
			{
				this.uxErrorProvider.SetError( this.uxValue, string.Format( "Could not find the type '{0}'.", this.uxDataType.Text ) );
				return;
			}
			try
			{
				// E.g. "300" for Byte throws OverflowException, and "" for Int32 throws
				// FormatException, while "" for String succeeds. Exceptions of other types are not
				// caught here.
				object o = Convert.ChangeType( this.uxValue.Text, type );
				if ( o != null )
				{
					b = true;
				}
			}
			catch ( FormatException exc )
			{
				s = s + "  " + exc.Message;
			}
			catch ( InvalidCastException exc )
			{
				s = s + "  " + exc.Message;
			}
			catch ( OverflowException exc )
			{
				s = s + "  " + exc.Message;
			}

			if ( b )
			{
				this.uxErrorProvider.SetError( this.uxValue, "" );
				return;
			}
			this.uxErrorProvider.SetError( this.uxValue, s );
		}

	}
}
