/*
 * Lets the user pick one of three options behind IUserInputControl. RadioButton1 to RadioButton3
 * forward to Checked of radioButton1 to radioButton3, and the matching Label properties forward to
 * their Text. All three buttons are added to the same parent, so WinForms keeps them mutually
 * exclusive, whether the user clicks them or code sets Checked to true. A caller sets the
 * captions, may preselect one button, shows the control, then reads the booleans to find the
 * choice.
 */
using System;
using System.Windows.Forms;

namespace ElbeRix.ScriptStudio.GenericTasks.Forms.UserInput
{
	/// <summary>
	/// Asks the user through three radio buttons; the members for other controls throw.
	/// </summary>
	public partial class ThreeRadioButtons : UserControl, IUserInputControl
	{
		/// <summary>
		/// InitializeComponent creates the three buttons and adds them to this control. The
		/// properties dereference those buttons, so it has to run first.
		/// </summary>
		public ThreeRadioButtons()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Check box and text box members throw NotImplementedException on get and set alike.
		/// Generic code has to know the layout before calling them.
		/// </summary>
		public bool CheckBox1
		{
			get
			{
				throw new NotImplementedException();
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		public bool CheckBox2
		{
			get
			{
				throw new NotImplementedException();
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		public bool CheckBox3
		{
			get
			{
				throw new NotImplementedException();
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		public string CheckBox1Label
		{
			get
			{
				throw new NotImplementedException();
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		public string CheckBox2Label
		{
			get
			{
				throw new NotImplementedException();
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		public string CheckBox3Label
		{
			get
			{
				throw new NotImplementedException();
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		public string TextBox1
		{
			get
			{
				throw new NotImplementedException();
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		public string TextBox2
		{
			get
			{
				throw new NotImplementedException();
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		public string TextBox3
		{
			get
			{
				throw new NotImplementedException();
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		public string TextBox1Label
		{
			get
			{
				throw new NotImplementedException();
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		public string TextBox2Label
		{
			get
			{
				throw new NotImplementedException();
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		public string TextBox3Label
		{
			get
			{
				throw new NotImplementedException();
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Because the buttons share a parent, setting RadioButton2 to true and then reading
		/// RadioButton1 and RadioButton3 gives false for both. Setting a button to false does not
		/// select another one. The designer sets Checked on none of them, so all three can read
		/// false until a choice is made.
		/// </summary>
		public bool RadioButton1
		{
			get
			{
				return this.radioButton1.Checked;
			}
			set
			{
				this.radioButton1.Checked = value;
			}
		}

		public bool RadioButton2
		{
			get
			{
				return this.radioButton2.Checked;
			}
			set
			{
				this.radioButton2.Checked = value;
			}
		}

		public bool RadioButton3
		{
			get
			{
				return this.radioButton3.Checked;
			}
			set
			{
				this.radioButton3.Checked = value;
			}
		}

		/// <summary>
		/// There is no fourth button: RadioButton4 throws while the first three work, so a four-way
		/// choice needs a different control.
		/// </summary>
		public bool RadioButton4
		{
			get
			{
				throw new NotImplementedException();
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		/// <summary>
		/// The captions read radioButton1 to radioButton3 from the designer until they are set.
		/// AutoSize lets a longer caption widen its button.
		/// </summary>
		public string RadioButton1Label
		{
			get
			{
				return this.radioButton1.Text;
			}
			set
			{
				this.radioButton1.Text = value;
			}
		}

		public string RadioButton2Label
		{
			get
			{
				return this.radioButton2.Text;
			}
			set
			{
				this.radioButton2.Text = value;
			}
		}

		public string RadioButton3Label
		{
			get
			{
				return this.radioButton3.Text;
			}
			set
			{
				this.radioButton3.Text = value;
			}
		}

		public string RadioButton4Label
		{
			get
			{
				throw new NotImplementedException();
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		/// <summary>
		/// The combo box members throw as well, down to ComboBox1Items.
		/// </summary>
		public string ComboBox1
		{
			get
			{
				throw new NotImplementedException();
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		public string ComboBox1Label
		{
			get
			{
				throw new NotImplementedException();
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		public string[] ComboBox1Items
		{
			get
			{
				throw new NotImplementedException();
			}
			set
			{
				throw new NotImplementedException();
			}
		}
	}
}
