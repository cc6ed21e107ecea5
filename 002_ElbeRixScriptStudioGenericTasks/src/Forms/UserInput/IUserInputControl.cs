/*
 * Contract for an input control with up to three check boxes, three text boxes, four radio buttons
 * and one combo box, each paired with a label text. Check boxes and radio buttons hold bool state,
 * while text boxes and the combo box hold strings. The combo box also takes its item list as a
 * string array. Every member is a read-write property, so callers can fill the labels in and read
 * the answers back through the same instance.
 */
namespace ElbeRix.ScriptStudio.GenericTasks.Forms.UserInput
{
    public interface IUserInputControl
    {
        #region "Managed Values"

        bool CheckBox1
        {
            get;
            set;
        }

        bool CheckBox2
        {
            get;
            set;
        }

        bool CheckBox3
        {
            get;
            set;
        }

        string CheckBox1Label
        {
            get;
            set;
        }

        string CheckBox2Label
        {
            get;
            set;
        }

        string CheckBox3Label
        {
            get;
            set;
        }

        string TextBox1
        {
            get;
            set;
        }

        string TextBox2
        {
            get;
            set;
        }

        string TextBox3
        {
            get;
            set;
        }

        string TextBox1Label
        {
            get;
            set;
        }

        string TextBox2Label
        {
            get;
            set;
        }

        string TextBox3Label
        {
            get;
            set;
        }

        /// <summary>
        /// Each radio button is a separate bool property, and nothing in this contract forces only
        /// one of them to be true.
        /// </summary>
        bool RadioButton1
        {
            get;
            set;
        }

        bool RadioButton2
        {
            get;
            set;
        }

        bool RadioButton3
        {
            get;
            set;
        }

        bool RadioButton4
        {
            get;
            set;
        }

        string RadioButton1Label
        {
            get;
            set;
        }

        string RadioButton2Label
        {
            get;
            set;
        }

        string RadioButton3Label
        {
            get;
            set;
        }

        string RadioButton4Label
        {
            get;
            set;
        }

        string ComboBox1
        {
            get;
            set;
        }

        string ComboBox1Label
        {
            get;
            set;
        }

        string[] ComboBox1Items
        {
            get;
            set;
        }

        #endregion
    }
}
