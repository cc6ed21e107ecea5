/*
 * Fills IUserInputControl with one label and one combo box. Only the three ComboBox1 members are
 * backed by controls. Every check box, text box and radio button member throws
 * NotImplementedException on both get and set, so a caller may touch only the combo box members of
 * this control. The designer leaves the combo box at its default drop-down style, so the user can
 * type a value as well as pick one.
 */
using System;
using System.Windows.Forms;

namespace ElbeRix.ScriptStudio.GenericTasks.Forms.UserInput
{
	/// <summary>
	/// Asks the user through one combo box; the members for other controls throw.
	/// </summary>
	public partial class OneComboBox : UserControl, IUserInputControl
	{
		public OneComboBox()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The three check boxes and their labels throw on get and set alike.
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

		/// <summary>
		/// The text box values and labels throw as well, though the control looks much like
		/// OneTextBox.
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

		/// <summary>
		/// The four radio buttons and their labels throw too.
		/// </summary>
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

		/// <summary>
		/// Goes through the edit text, not SelectedItem, so a typed value that is none of the items
		/// is still returned.
		/// </summary>
		public string ComboBox1
		{
			get
			{
				return this.comboBox1.Text;
			}
			set
			{
				this.comboBox1.Text = value;
			}
		}

		/// <summary>
		/// Until this is set, the label shows its designer text "label1".
		/// </summary>
		public string ComboBox1Label
		{
			get
			{
				return this.label1.Text;
			}
			set
			{
				this.label1.Text = value;
			}
		}

		public string[] ComboBox1Items
		{
			get
			{
				// The items are copied into a new array, so changing the returned array leaves the
				// list alone; an empty list gives a zero-length array. Copying into a string array
				// works because the setter is the only place items are added, and it adds only
				// strings.
				string[] items = new string[this.comboBox1.Items.Count];
				this.comboBox1.Items.CopyTo(items, 0);
				return items;
			}
			set
			{
				// Clearing first makes the setter replace the list, not add to it: setting {"a",
				// "b"} and then {"c"} leaves one item.
				this.comboBox1.Items.Clear();
				// An unset list is an empty one.
				this.comboBox1.Items.AddRange(value ?? new string[0]);
			}
		}
	}
}
