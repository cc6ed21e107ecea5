/*
 * Runtime task that shows a modal Windows Forms message box built from its Message, Title, Buttons
 * and Icon properties, then records which button the user chose. The choice is stored in the
 * DialogResult property and, when DialogResultVariable is set, in a script variable through
 * TaskCore. Run then throws if the choice appears in ErrorDialogResults, which is how the task
 * reports failure. Every property setter records an undo item through TaskCore, so TaskCore has to
 * be assigned, by Initialize or the serialization constructor, before any property is written.
 */
using System;
using System.Text;
using ElbeRix.ScriptStudio.Core.Tasks;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.Serialization;

namespace ElbeRix.ScriptStudio.GenericTasks
{
    [Serializable]
    public class MessageBoxTask : ITaskImplementation, ISerializable
    {
        private const string _version = "1";


        private ITaskCore _taskCore;

        internal ITaskCore TaskCore
        {
            get { return _taskCore; }
            set { _taskCore = value; }
        }

        
        [Browsable(false)]
        public string TaskTypeName
        {
            get { return "Message Box"; }
        }

        
        [Browsable(false)]
        public string TreePath
        {
            get { return "User Interface"; }
        }





        private string _message = "";


        [Description("The message to show in the message box.")]
        [Category("Behavior")]
        public string Message
        {
            get { return _message; }
            set 
            {
                // The undo item carries the old and new text; TaskCore must already be set.
                TaskCore.AddUndoPropertyChangedItem("Message", this, _message, value);
                _message = value;
            }
        }




        private string _title = "";


        [Category("Behavior")]
        [Description("The title to show in the message box.")]
        public string Title
        {
            get { return _title; }
            set 
            {
                TaskCore.AddUndoPropertyChangedItem("Title", this, _title, value);
                _title = value;
            }
        }





        /// <summary>
        /// Starts at default(MessageBoxButtons), which is MessageBoxButtons.OK.
        /// </summary>
        private MessageBoxButtons _buttons;


        [Description("The buttons that will be displayed on the message box.")]
        [Category("Behavior")]
        public MessageBoxButtons Buttons
        {
            get { return _buttons; }
            set 
            {
                TaskCore.AddUndoPropertyChangedItem("Buttons", this, _buttons, value);
                _buttons = value;
            }
        }




        private MessageBoxIcon _icon = MessageBoxIcon.Asterisk;


        [Category("Behavior")]
        public MessageBoxIcon Icon
        {
            get { return _icon; }
            set 
            {
                TaskCore.AddUndoPropertyChangedItem("Icon", this, _icon, value);
                _icon = value;
            }
        }




        /// <summary>
        /// Starts as one element holding default(DialogResult), which is DialogResult.None.
        /// </summary>
        private DialogResult[] _errorDialogResults = new DialogResult[1];


        [Description("Results listed in this property indicate that, if the user selects that result, the task will result in an error.  For example, if 'Cancel' is listed in this property and the user cancels the message box, this task will result in an error.")]
        [DisplayName("Error Dialog Results")]
        [Category("Behavior")]
        public DialogResult[] ErrorDialogResults
        {
            get { return _errorDialogResults; }
            set { 
                TaskCore.AddUndoPropertyChangedItem("ErrorDialogResults", this, _errorDialogResults, value);
                _errorDialogResults = value; 
            }
        }




        private DialogResult _dialogResult;


        [DisplayName("Dialog Result")]
        [Category("Run Results")]
        [Description("The button clicked by the user at runtime.")]
        [ReadOnly(true)]
        public DialogResult DialogResult
        {
            get { return _dialogResult; }
            // Run assigns this through the setter, so each run also gives TaskCore an undo item
            // holding the previous and the new result.
            set
            {
                TaskCore.AddUndoPropertyChangedItem("DialogResult", this, _dialogResult, value);
                _dialogResult = value;
            }
        }



        /// <summary>
        /// Null by default, which Run treats like empty, so no variable is set.
        /// </summary>
        private string _dialogResultVariable;


        [Description("The name of a variable that will contain the button clicked by the user at runtime.  This variable can be used in subsequent tasks to alter behavior based on what the user selected.")]
        [DisplayName("Dialog Result Variable")]
        [Category("Behavior")]
        public string DialogResultVariable
        {
            get { return _dialogResultVariable; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("DialogResultVariable", this, _dialogResultVariable, value);
                _dialogResultVariable = value;
            }
        }





        public MessageBoxTask()
        {
            CommonConstructor();
        }


        private void CommonConstructor()
        {
        }


        protected MessageBoxTask(SerializationInfo info, StreamingContext context)
        {
            CommonConstructor();
            // This local shadows the constant and holds the version read from the stream.
            string _version = info.GetString("MessageBoxTaskVersion");
            switch (_version)
            {
                case "1":
                    // TaskCore comes first because each later assignment goes through a setter
                    // that calls it. Every restored property therefore also records an undo item.
                    TaskCore = (ITaskCore)info.GetValue("TaskCore", typeof(ITaskCore));
                    Message = info.GetString("Message");
                    Title = info.GetString("Title");
                    Buttons = (MessageBoxButtons)info.GetValue("Buttons", typeof(MessageBoxButtons));
                    Icon = (MessageBoxIcon)info.GetValue("Icon", typeof(MessageBoxIcon));
                    ErrorDialogResults = (DialogResult[])info.GetValue("ErrorDialogResults", typeof(DialogResult[]));
                    DialogResult = (DialogResult)info.GetValue("DialogResult", typeof(DialogResult));
                    DialogResultVariable = info.GetString("DialogResultVariable");
                    break;
                default:
                    throw new SerializationException("Version not recognized");
            }
        }


        #region ISerializable Members

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("MessageBoxTaskVersion", _version);
            info.AddValue("TaskCore", TaskCore);
            info.AddValue("Message", Message);
            info.AddValue("Title", Title);
            info.AddValue("Buttons", Buttons);
            info.AddValue("Icon", Icon);
            info.AddValue("ErrorDialogResults", ErrorDialogResults);
            info.AddValue("DialogResult", DialogResult);
            info.AddValue("DialogResultVariable", DialogResultVariable);
        }

        #endregion


        public void Run()
        {
            // MessageBox.Show blocks until the user closes the box, so Run does not return before
            // a choice is made.
            DialogResult dialogResult = MessageBox.Show(Message, Title, Buttons, Icon);
            DialogResult = dialogResult;
            // The variable is written before the error check, so it holds the choice even when the
            // task then fails.
            if (!string.IsNullOrEmpty(DialogResultVariable))
            {
                TaskCore.SetVariable(DialogResultVariable, dialogResult);
            }
            // ErrorDialogResults must not be null here, since foreach reads it directly. The first
            // match throws; e.g. with Cancel listed and chosen, the message is "User selected
            // Cancel.".
            foreach (DialogResult errorDialogResult in ErrorDialogResults)
            {
                if (errorDialogResult == dialogResult)
                {
                    throw new InvalidOperationException(string.Format("User selected {0}.", dialogResult));
                }
            }
        }


        public void Initialize(ITaskCore taskCore)
        {
            // Only stores the core; unlike the flow tasks, this task adds no sockets and hides no
            // properties.
            TaskCore = taskCore;
        }


        /// <summary>
        /// No per-run state is cleared, so DialogResult keeps the last choice.
        /// </summary>
        public void Reset()
        {
        }
    }
}
