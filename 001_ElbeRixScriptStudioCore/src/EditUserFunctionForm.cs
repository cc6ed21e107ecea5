using System;
using System.ComponentModel;
using System.Windows.Forms;

using ElbeRix.ScriptStudio.Core.Data;

namespace ElbeRix.ScriptStudio.Core
{
    /// <summary>
    /// Used for creating or editing user functions
    /// </summary>
    public partial class EditUserFunctionForm : Form
    {
        #region "Fields"

        //the parent program
        private Program _program;

        //the name the dialog opened with, which the function being edited may keep
        private string _openedWithName;

        #endregion

        #region "Properties"

        /// <summary>
        /// gets or sets tje parent program
        /// </summary>
        private Program Program
        {
            get { return _program; }
            set { _program = value; }
        }

        /// <summary>
        /// gets or sets the functions name
        /// </summary>
        public string FunctionName
        {
            get { return this.uxFunctionName.Text; }
            set { this.uxFunctionName.Text = value; }
        }

        #endregion

        #region "Constructors"

        /// <summary>
        /// Initializes a new instance of the <see cref="EditUserFunctionForm"/> class
        /// Serves as a constructor for the visual studio form designer
        /// </summary>
        public EditUserFunctionForm()
        {
            InitializeComponent();
            // At run time only the Program overload may be used. Without a Program, the
            // duplicate-name check in Validating could not run.
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                throw (new InvalidOperationException("This constructor is intended for the designer only.  Use the constructor that takes a Program argument instead."));
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EditUserFunctionForm"/> class
        /// </summary>
        /// <param name="program">The program.</param>
        public EditUserFunctionForm(Program program)
        {
            InitializeComponent();
            this.Program = program;
        }

        #endregion

        #region "Event Handlers"

        /// <summary>
        /// Remembers the name the dialog opens with
        /// </summary>
        /// <param name="e">The event args</param>
        protected override void OnLoad(EventArgs e)
        {
            this._openedWithName = this.FunctionName;
            base.OnLoad(e);
        }

        /// <summary>
        /// Handles the Validating event of the uxFunctionName control
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">The event args</param>
        private void uxFunctionName_Validating(object sender, CancelEventArgs e)
        {
            // Clear first so a corrected name drops the previous message. This handler never sets
            // e.Cancel, so focus can always leave the box; the closing check enforces the rule.
            this.uxErrorProvider.SetError(uxFunctionName, "");
            if (String.IsNullOrEmpty(this.uxFunctionName.Text))
            {
                this.uxErrorProvider.SetError(uxFunctionName, "You must provide a name for your function.");
            }
            else
            {
                foreach (UserFunction userFunction in this.Program.UserFunctions)
                {
                    // Case-insensitive comparison, so "Sum" clashes with an existing "sum"; the
                    // function being edited does not clash with itself.
                    if (String.Compare(this.uxFunctionName.Text, userFunction.Name, true) == 0 && userFunction.Name != this._openedWithName)
                    {
                        this.uxErrorProvider.SetError(uxFunctionName, "The name you provided matches another function's name.  Function names must be unique.");
                    }
                }
            }
        }

        /// <summary>
        /// Handles the FormClosing event of the EditUserFunctionForm control
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">The event args</param>
        private void EditUserFunctionForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Validating may never fire when OK is reached through the AcceptButton without
            // leaving the text box, so validation is repeated here. Cancel and other close reasons
            // skip it.
            if ((e.CloseReason == CloseReason.UserClosing) || (e.CloseReason == CloseReason.None))
            {
                if(this.DialogResult == DialogResult.OK) 
                {
                    this.uxFunctionName_Validating(this, new CancelEventArgs());
                    if (!String.IsNullOrEmpty(this.uxErrorProvider.GetError(this.uxFunctionName)))
                    {
                        // Any error text left by validation keeps the dialog open with the message
                        // showing.
                        e.Cancel = true;
                    }
                }
            }
        }

        #endregion

    }
}
