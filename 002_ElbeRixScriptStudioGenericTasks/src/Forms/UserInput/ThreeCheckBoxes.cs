/*
 * Presents three yes/no options behind IUserInputControl. Each CheckBoxN property forwards to
 * Checked of the matching checkBoxN, and each CheckBoxNLabel forwards to its Text, so all state
 * lives in the child controls. The designer stacks the boxes at y 3, 26 and 49 with AutoSize on,
 * so a longer caption widens its box instead of being cut off. A caller assigns captions and any
 * preset ticks, shows the control, then reads the three booleans.
 */
using System;
using System.Windows.Forms;

namespace ElbeRix.ScriptStudio.GenericTasks.Forms.UserInput
{
	/// <summary>
	/// Asks the user through three check boxes; the members for other controls throw.
	/// </summary>
	public partial class ThreeCheckBoxes : UserControl, IUserInputControl
	{
		/// <summary>
		/// Creates and places checkBox1 to checkBox3 through InitializeComponent. The properties
		/// below need those fields to be set first.
		/// </summary>
		public ThreeCheckBoxes()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The three boxes are independent, unlike radio buttons: after CheckBox1 and CheckBox2 are
		/// both set to true, both read back true. Assigning Checked also updates the box's
		/// CheckState.
		/// </summary>
		public bool CheckBox1
		{
			get
			{
				return this.checkBox1.Checked;
			}
			set
			{
				this.checkBox1.Checked = value;
			}
		}

		public bool CheckBox2
		{
			get
			{
				return this.checkBox2.Checked;
			}
			set
			{
				this.checkBox2.Checked = value;
			}
		}

		public bool CheckBox3
		{
			get
			{
				return this.checkBox3.Checked;
			}
			set
			{
				this.checkBox3.Checked = value;
			}
		}

		/// <summary>
		/// Until assigned, the captions still read checkBox1, checkBox2 and checkBox3 as the
		/// designer set them, so a caller that skips the labels shows those names.
		/// </summary>
		public string CheckBox1Label
		{
			get
			{
				return this.checkBox1.Text;
			}
			set
			{
				this.checkBox1.Text = value;
			}
		}

		public string CheckBox2Label
		{
			get
			{
				return this.checkBox2.Text;
			}
			set
			{
				this.checkBox2.Text = value;
			}
		}

		public string CheckBox3Label
		{
			get
			{
				return this.checkBox3.Text;
			}
			set
			{
				this.checkBox3.Text = value;
			}
		}

		/// <summary>
		/// From here on every get and set throws NotImplementedException. A caller has to know it
		/// holds this layout before it reads text, radio or combo values.
		/// </summary>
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

		public bool RadioButton1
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

		public bool RadioButton2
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

		public bool RadioButton3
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

		public string RadioButton1Label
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

		public string RadioButton2Label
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

		public string RadioButton3Label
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

		/// <summary>
		/// The item array throws too, so no list of choices can be passed to this control.
		/// </summary>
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
