/*
 * A dialog that shows a chosen layout of input controls above OK and Cancel and exposes their
 * values through IUserInputControl. The constructor that takes a UserInputType sets the private
 * UserInputType property, whose setter builds the matching user control, places it at the top of
 * the form and stores it in UserInputControl. Every interface property then forwards to that
 * control, so what works depends on the chosen layout. On TwoCheckBoxes, for example, CheckBox1
 * returns the box state, while TextBox1 throws the hosted control's NotImplementedException.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ElbeRix.ScriptStudio.GenericTasks.Forms.UserInput
{
	public partial class UserInputForm : Form, IUserInputControl
	{
		/// <summary>
		/// Only the UserInputType property setter both stores this value and builds the hosted
		/// control.
		/// </summary>
		private UserInputType _userInputType;
		/// <summary>
		/// Every forwarding property delegates to this control. It stays null with the
		/// parameterless constructor unless a caller assigns UserInputControl.
		/// </summary>
		private IUserInputControl _userInputControl;

		private UserInputType UserInputType
		{
			get
			{
				return this._userInputType;
			}
			// The type is stored before InitializeInputControl runs because that method switches
			// on this property.
			set
			{
				this._userInputType = value;
				this.InitializeInputControl();
			}
		}

		public IUserInputControl UserInputControl
		{
			get
			{
				return this._userInputControl;
			}
			set
			{
				this._userInputControl = value;
			}
		}

		public UserInputForm()
		{
			InitializeComponent();
		}

		public UserInputForm(UserInputType type)
		{
			// InitializeComponent runs first so that ClientRectangle already has the designer size
			// when InitializeInputControl computes the width.
			InitializeComponent();
			this.UserInputType = type;
		}

		/// <summary>
		/// Creates one user control for each listed UserInputType. Any other value reaches default
		/// and throws before anything is added to the form.
		/// </summary>
		private void InitializeInputControl()
		{
			UserControl c;

			switch(this.UserInputType)
			{
				case UserInputType.OneTextBox:
					c = new OneTextBox();
					break;

				case UserInputType.OneCheckBox:
					c = new OneCheckBox();
					break;

				case UserInputType.OneComboBox:
					c = new OneComboBox();
					break;

				case UserInputType.TwoTextBoxes:
					c = new TwoTextBoxes();
					break;

				case UserInputType.TwoCheckBoxes:
					c = new TwoCheckBoxes();
					break;

				case UserInputType.TwoRadioButtons:
					c = new TwoRadioButtons();
					break;

				case UserInputType.ThreeTextBoxes:
					c = new ThreeTextBoxes();
					break;

				case UserInputType.ThreeCheckBoxes:
					c = new ThreeCheckBoxes();
					break;

				case UserInputType.ThreeRadioButtons:
					c = new ThreeRadioButtons();
					break;

				case UserInputType.FourRadioButtons:
					c = new FourRadioButtons();
					break;

				default:
					throw new NotImplementedException();
			}
			this.Controls.Add(c);
			c.Location = new Point(5, 5);
			// With the designer's client width of 364, the control is 352 wide. Starting at x = 5,
			// it ends at 357, leaving 7 pixels on the right.
			c.Width = this.ClientRectangle.Width - 12;
			// The left and right anchors stretch the control as the form widens. The form's
			// minimum and maximum heights are both 223, so only the width can change.
			c.Anchor = AnchorStyles.Right | AnchorStyles.Left | AnchorStyles.Top;
			// The cast throws InvalidCastException if the created control does not implement
			// IUserInputControl.
			this.UserInputControl = (IUserInputControl)c;
		}

		/// <summary>
		/// Forwards without checks, so a layout with no such check box surfaces its own exception
		/// here.
		/// </summary>
		public bool CheckBox1
		{
			get
			{
				return this.UserInputControl.CheckBox1;
			}
			set
			{
				this.UserInputControl.CheckBox1 = value;
			}
		}

		public bool CheckBox2
		{
			get
			{
				return this.UserInputControl.CheckBox2;
			}
			set
			{
				this.UserInputControl.CheckBox2 = value;
			}
		}

		public bool CheckBox3
		{
			get
			{
				return this.UserInputControl.CheckBox3;
			}
			set
			{
				this.UserInputControl.CheckBox3 = value;
			}
		}

		public string TextBox1
		{
			get
			{
				return this.UserInputControl.TextBox1;
			}
			set
			{
				this.UserInputControl.TextBox1 = value;
			}
		}

		public string TextBox2
		{
			get
			{
				return this.UserInputControl.TextBox2;
			}
			set
			{
				this.UserInputControl.TextBox2 = value;
			}
		}

		public string TextBox3
		{
			get
			{
				return this.UserInputControl.TextBox3;
			}
			set
			{
				this.UserInputControl.TextBox3 = value;
			}
		}

		public bool RadioButton1
		{
			get
			{
				return this.UserInputControl.RadioButton1;
			}
			set
			{
				this.UserInputControl.RadioButton1 = value;
			}
		}

		public bool RadioButton2
		{
			get
			{
				return this.UserInputControl.RadioButton2;
			}
			set
			{
				this.UserInputControl.RadioButton2 = value;
			}
		}

		public bool RadioButton3
		{
			get
			{
				return this.UserInputControl.RadioButton3;
			}
			set
			{
				this.UserInputControl.RadioButton3 = value;
			}
		}

		public bool RadioButton4
		{
			get
			{
				return this.UserInputControl.RadioButton4;
			}
			set
			{
				this.UserInputControl.RadioButton4 = value;
			}
		}

		#region IUserInputControl Members

		public string ComboBox1
		{
			get
			{
				return this.UserInputControl.ComboBox1;
			}
			set
			{
				this.UserInputControl.ComboBox1 = value;
			}
		}

		/// <summary>
		/// Forwards the array unchanged. On TwoCheckBoxes or TwoRadioButtons this throws
		/// NotImplementedException.
		/// </summary>
		public string[] ComboBox1Items
		{
			get
			{
				return this.UserInputControl.ComboBox1Items;
			}
			set
			{
				this.UserInputControl.ComboBox1Items = value;
			}
		}
		#endregion

		#region IUserInputControl Members


		public string CheckBox1Label
		{
			get
			{
				return this.UserInputControl.CheckBox1Label;
			}
			set
			{
				this.UserInputControl.CheckBox1Label = value;
			}
		}

		public string CheckBox2Label
		{
			get
			{
				return this.UserInputControl.CheckBox2Label;
			}
			set
			{
				this.UserInputControl.CheckBox2Label = value;
			}
		}

		public string CheckBox3Label
		{
			get
			{
				return this.UserInputControl.CheckBox3Label;
			}
			set
			{
				this.UserInputControl.CheckBox3Label = value;
			}
		}

		public string TextBox1Label
		{
			get
			{
				return this.UserInputControl.TextBox1Label;
			}
			set
			{
				this.UserInputControl.TextBox1Label = value;
			}
		}

		public string TextBox2Label
		{
			get
			{
				return this.UserInputControl.TextBox2Label;
			}
			set
			{
				this.UserInputControl.TextBox2Label = value;
			}
		}

		public string TextBox3Label
		{
			get
			{
				return this.UserInputControl.TextBox3Label;
			}
			set
			{
				this.UserInputControl.TextBox3Label = value;
			}
		}

		public string RadioButton1Label
		{
			get
			{
				return this.UserInputControl.RadioButton1Label;
			}
			set
			{
				this.UserInputControl.RadioButton1Label = value;
			}
		}

		public string RadioButton2Label
		{
			get
			{
				return this.UserInputControl.RadioButton2Label;
			}
			set
			{
				this.UserInputControl.RadioButton2Label = value;
			}
		}

		public string RadioButton3Label
		{
			get
			{
				return this.UserInputControl.RadioButton3Label;
			}
			set
			{
				this.UserInputControl.RadioButton3Label = value;
			}
		}

		public string RadioButton4Label
		{
			get
			{
				return this.UserInputControl.RadioButton4Label;
			}
			set
			{
				this.UserInputControl.RadioButton4Label = value;
			}
		}

		/// <summary>
		/// Like every label property here, this sets a caption on the hosted control, not on the
		/// form.
		/// </summary>
		public string ComboBox1Label
		{
			get
			{
				return this.UserInputControl.ComboBox1Label;
			}
			set
			{
				this.UserInputControl.ComboBox1Label = value;
			}
		}
		#endregion
	}
}
