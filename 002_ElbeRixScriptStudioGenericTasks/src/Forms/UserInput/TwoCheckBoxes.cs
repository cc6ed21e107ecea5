/*
 * Wraps two independent check boxes in a user control that UserInputForm can host, so callers can
 * preset and read their states and captions through IUserInputControl. CheckBox1 and CheckBox2 map
 * to the Checked state of checkBox1 and checkBox2, and their Label properties map to each box's
 * Text. Every other interface member throws NotImplementedException. No state is kept here beyond
 * the two controls, which the designer places 23 pixels apart.
 */
using System;
using System.Windows.Forms;

namespace ElbeRix.ScriptStudio.GenericTasks.Forms.UserInput
{
	public partial class TwoCheckBoxes : UserControl, IUserInputControl
	{
		/// <summary>
		/// InitializeComponent creates checkBox1 and checkBox2, and every working accessor uses
		/// them, so it has to run before any property is touched.
		/// </summary>
		public TwoCheckBoxes()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Reads and writes checkBox1.Checked directly, so the value reflects the user's clicks at
		/// the moment it is read. Setting it updates the box and raises its CheckedChanged event
		/// when the state changes.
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

		/// <summary>
		/// Independent of CheckBox1, so both, either or neither may be true at once.
		/// </summary>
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

		/// <summary>
		/// This member and every one below it throw NotImplementedException from both getter and
		/// setter, because the control holds no third check box, text boxes, radio buttons or combo
		/// box.
		/// </summary>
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

		/// <summary>
		/// Writes checkBox1.Text. With AutoSize on, the box resizes to fit the new caption, and
		/// until this is set the caption is the designer's text.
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
