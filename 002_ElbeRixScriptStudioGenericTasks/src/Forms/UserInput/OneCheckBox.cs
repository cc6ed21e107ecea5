/*
 * Offers a single check box as a user-input control. Only CheckBox1 and CheckBox1Label are backed,
 * by the designer's checkBox1; every other member of the shared input interface throws
 * NotSupportedException in both accessors. A caller driving this control must therefore touch only
 * those two members, and it must check the control kind before using any others.
 */
using System;
using System.Windows.Forms;

namespace ElbeRix.ScriptStudio.GenericTasks.Forms.UserInput
{
    public partial class OneCheckBox : UserControl, IUserInputControl
    {
        /// <summary>
        /// Builds the one designer check box at the top-left of the control.
        /// </summary>
        public OneCheckBox()
        {
            InitializeComponent();
        }

        #region IUserInputControl Members

        /// <summary>
        /// Reads and writes checkBox1.Checked directly, so the value always reflects what the user
        /// has ticked at the moment of reading.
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
        /// This control has only one check box, so the second one throws on get and set.
        /// </summary>
        public bool CheckBox2
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Third check box is unsupported and throws as well.
        /// </summary>
        public bool CheckBox3
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// No text boxes exist here; each text box value throws NotSupportedException.
        /// </summary>
        public string TextBox1
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public string TextBox2
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public string TextBox3
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// No radio buttons exist here, so all four radio button values throw on read and write.
        /// </summary>
        public bool RadioButton1
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public bool RadioButton2
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public bool RadioButton3
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public bool RadioButton4
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Combo box value is unsupported and throws in both accessors.
        /// </summary>
        public string ComboBox1
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Combo box items cannot be supplied or read, and both accessors throw.
        /// </summary>
        public string[] ComboBox1Items
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Sets the check box's displayed text; the designer enables AutoSize, so the box's width
        /// follows the text.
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

        /// <summary>
        /// Labels for the missing second and third check boxes throw NotSupportedException.
        /// </summary>
        public string CheckBox2Label
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public string CheckBox3Label
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Text box labels throw, so a caller must not label widgets this control lacks.
        /// </summary>
        public string TextBox1Label
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public string TextBox2Label
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public string TextBox3Label
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Radio button labels throw NotSupportedException in both accessors, just like the radio
        /// button values.
        /// </summary>
        public string RadioButton1Label
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public string RadioButton2Label
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public string RadioButton3Label
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public string RadioButton4Label
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Combo box label throws too, completing the set of unsupported members.
        /// </summary>
        public string ComboBox1Label
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        #endregion
    }

}
