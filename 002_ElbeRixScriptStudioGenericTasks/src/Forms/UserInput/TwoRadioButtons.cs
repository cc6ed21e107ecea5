/*
 * Wraps two radio buttons in a user control that UserInputForm can host. Their states are exposed
 * through RadioButton1 and RadioButton2, and their captions through the matching Label properties.
 * Both buttons share this control as parent, so WinForms treats them as one group: checking one
 * clears the other. The check box, text box, third and fourth radio button, and combo box members
 * throw NotImplementedException from both getter and setter.
 */
using System;
using System.Windows.Forms;

namespace ElbeRix.ScriptStudio.GenericTasks.Forms.UserInput
{
	public partial class TwoRadioButtons : UserControl, IUserInputControl
	{
		/// <summary>
		/// InitializeComponent creates radioButton1 and radioButton2, which every working accessor
		/// uses, so it must run first.
		/// </summary>
		public TwoRadioButtons()
		{
			InitializeComponent();
		}

		/// <summary>
		/// CheckBox1 through TextBox3Label throw NotImplementedException from both accessors,
		/// because this control holds only radio buttons.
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
		/// The designer leaves both buttons unchecked, so both read false until the user or a
		/// caller picks one. Setting true also clears radioButton2 through grouping. Setting false
		/// does not select the other button, so both stay false.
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

		/// <summary>
		/// Mirror of RadioButton1: for example, setting RadioButton1 = true and then RadioButton2 =
		/// true leaves RadioButton1 reading false.
		/// </summary>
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

		/// <summary>
		/// Writes radioButton1.Text. AutoSize lets the button resize to fit the new caption.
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
				
		/// <summary>
		/// The combo box members also throw, so a form hosting this control can use only the radio
		/// button values and captions.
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
