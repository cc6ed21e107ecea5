/*
 * Offers four radio buttons as a user-input control. Only the radio-button members of the shared
 * input interface are backed, by the designer's four buttons; every check box, text box and combo
 * box member throws. Code driving this control must therefore restrict itself to RadioButton1–4
 * and their labels. Because the buttons share this control as their container, checking one
 * through a property clears the others.
 */
using System;
using System.Windows.Forms;

namespace ElbeRix.ScriptStudio.GenericTasks.Forms.UserInput
{
    public partial class FourRadioButtons : UserControl, IUserInputControl
    {
        /// <summary>
        /// Creates the four designer radio buttons, stacked vertically in order 1 to 4.
        /// </summary>
        public FourRadioButtons()
        {
            InitializeComponent();
        }

        #region IUserInputControl Members

        /// <summary>
        /// This control has no check boxes, so both accessors throw NotSupportedException; reading
        /// it, even to probe, fails.
        /// </summary>
        public bool CheckBox1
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
        /// Check box labels are equally unsupported and throw on get and set.
        /// </summary>
        public string CheckBox1Label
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
        /// Text box values are unsupported here and throw in both directions.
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
        /// Text box labels throw as well, so a caller must not set labels for widgets this control
        /// lacks.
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
        /// Maps to radioButton1.Checked. With the default AutoCheck, setting it to true unchecks
        /// the other three buttons in this container, while setting it to false can leave none
        /// checked.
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
        /// Same mapping for the second button; setting it to true clears the others.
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

        /// <summary>
        /// Same mapping for the third button.
        /// </summary>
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
        /// Same mapping for the fourth button, the lowest one in the layout.
        /// </summary>
        public bool RadioButton4
        {
            get
            {
                return this.radioButton4.Checked;
            }
            set
            {
                this.radioButton4.Checked = value;
            }
        }

        /// <summary>
        /// Sets the button's displayed text; the designer enables AutoSize, so the button's width
        /// follows the text.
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

        /// <summary>
        /// Displayed text of the second button.
        /// </summary>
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

        /// <summary>
        /// Displayed text of the third button.
        /// </summary>
        public string RadioButton3Label
        {
            get
            {
                return this.radioButton3.Text;
            }
            set
            {
                radioButton3.Text = value;
            }
        }

        /// <summary>
        /// Displayed text of the fourth button.
        /// </summary>
        public string RadioButton4Label
        {
            get
            {
                return this.radioButton4.Text;
            }
            set
            {
                this.radioButton4.Text = value;
            }
        }

        /// <summary>
        /// No combo box exists here, so its value throws NotSupportedException.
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
        /// Combo box label throws too.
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

        /// <summary>
        /// Combo box items cannot be read or supplied and throw NotSupportedException.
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

        #endregion
    }
}
