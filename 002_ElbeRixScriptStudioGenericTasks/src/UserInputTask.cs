/*
 * Shows a modal UserInputForm laid out by UserInputType, labels its controls from the
 * ControlNLabel properties, and stores the outcome in script variables through TaskCore once the
 * user closes it. The dialog result is saved to the DialogResult property and, when a name is
 * given, to DialogResultVariable. Control values are copied only on OK and only into result
 * variables whose names are non-empty. On Cancel the task's run result is taken from
 * RunResultIfUserCancels, and the Failed setting also throws. Every designer-visible setter
 * records an undo entry through TaskCore, so Initialize or the serialization constructor must
 * assign TaskCore before any of them runs.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using ElbeRix.ScriptStudio.Core.Tasks;
using SD = System.Drawing.Design;
using System.Runtime.Serialization;
using System.Security.Permissions;
using ElbeRix.ScriptStudio.Core;
using ElbeRix.ScriptStudio.Core.Design.PropertyEditors;
using IO = System.IO;
using ElbeRix.ScriptStudio.GenericTasks.Forms.PropertyEditors;
using Cd = ElbeRix.ScriptStudio.Core.Design;
using Point = System.Drawing.Point;
using ElbeRix.ScriptStudio.GenericTasks.Forms.UserInput;

namespace ElbeRix.ScriptStudio.GenericTasks {
	/// <summary>
	/// Shows a dialog asking the user for input and stores the answers in variables.
	/// </summary>
	[Serializable]
	public class UserInputTask : ITaskImplementation, ISerializable {

		/// <summary>
		/// Stored under UserInputTaskVersion; loading accepts only this value and throws
		/// SerializationException otherwise.
		/// </summary>
		const string _version = "1";

		#region Tasks conventional members

		ITaskCore _taskCore = null;

		internal ITaskCore TaskCore {
			get { return _taskCore; }
			set { _taskCore = value; }
		}

		[Browsable(false)]
		public string TaskTypeName {
			get { return "User Input"; }
		}

		[Browsable(false)]
		public string TreePath {
			get { return "User Interface"; }
		}

		#endregion

		/// <summary>
		/// Sets both the layout the form is built with and which labels and values Run copies. Both
		/// switches in Run handle the same ten layouts, so adding a layout means extending both.
		/// </summary>
		UserInputType _userInputType;
		[DisplayName("User Input Type")]
		[Category("Behavior")]
		[Description("Specifies the controls that will show on the user input dialog.")]
		public UserInputType UserInputType {
			get { return _userInputType; }
			set {
				TaskCore.AddUndoPropertyChangedItem("UserInputType", this, _userInputType, value);
				_userInputType = value;
			}
		}

		/// <summary>
		/// Defaults to SucceededFalse. Only Failed turns a cancel into an exception at run time.
		/// </summary>
		RunResult _runResultIfUserCancels = RunResult.SucceededFalse;

		/// <summary>
		/// Read-only in the property grid but written by Run after each dialog. That assignment
		/// goes through the setter, so each run also adds an undo entry.
		/// </summary>
		DialogResult _dialogResult = DialogResult.None;
		[DisplayName("Dialog Result")]
		[ReadOnly(true)]
		[Category("Run Results")]
		[Description("Contains 'OK' or 'Cancel' based on how the user dismissed the dialog at runtime.")]
		public DialogResult DialogResult {
			get { return _dialogResult; }
			set {
				TaskCore.AddUndoPropertyChangedItem("DialogResult", this, _dialogResult, value);
				_dialogResult = value;
			}
		}

		/// <summary>
		/// Copied into TaskCore.RunResult only when the user cancels; OK or any other result leaves
		/// the run result as it was.
		/// </summary>
		[DisplayName("Run Result if User Cancels")]
		[Description("Specifies the result of the task if the user cancels the input dialog at runtime.")]
		[Category("Behavior")]
		public RunResult RunResultIfUserCancels {
			get { return _runResultIfUserCancels; }
			set {
				TaskCore.AddUndoPropertyChangedItem("RunResultIfUserCancels", this, _runResultIfUserCancels, value);
				_runResultIfUserCancels = value;
			}
		}


		/// <summary>
		/// Labels the first control in every layout. Control2Label to Control4Label are used only
		/// by layouts with that many controls, and the rest are ignored.
		/// </summary>
		string _control1Label;
		[DisplayName("Control 1 Label")]
		[Category("Behavior")]
		[Description("The label of the first control on the input dialog.")]
		public string Control1Label {
			get { return _control1Label; }
			set {
				TaskCore.AddUndoPropertyChangedItem("Control1Label", this, _control1Label, value);
				_control1Label = value;
			}
		}

		string _control2Label;
		[DisplayName("Control 2 Label")]
		[Category("Behavior")]
		[Description("The label of the second control on the input dialog.")]
		public string Control2Label {
			get { return _control2Label; }
			set {
				TaskCore.AddUndoPropertyChangedItem("Control2Label", this, _control2Label, value);
				_control2Label = value;
			}
		}

		string _control3Label;
		[DisplayName("Control 3 Label")]
		[Category("Behavior")]
		[Description("The label of the third control on the input dialog.")]
		public string Control3Label {
			get { return _control3Label; }
			set {
				TaskCore.AddUndoPropertyChangedItem("Control3Label", this, _control3Label, value);
				_control3Label = value;
			}
		}

		string _control4Label;
		[DisplayName("Control 4 Label")]
		[Category("Behavior")]
		[Description("The label of the fourth control on the input dialog.")]
		public string Control4Label {
			get { return _control4Label; }
			set {
				TaskCore.AddUndoPropertyChangedItem("Control4Label", this, _control4Label, value);
				_control4Label = value;
			}
		}


		/// <summary>
		/// If this is null or empty, the first control's value is discarded; the same holds for the
		/// other three result variables.
		/// </summary>
		string _control1ResultVariable;
		[DisplayName("Control 1 Result Variable")]
		[Category("Behavior")]
		[Description("The name of a variable that will contain the value entered into the first control by the user once the task has completed.")]
		public string Control1ResultVariable {
			get { return _control1ResultVariable; }
			set {
				TaskCore.AddUndoPropertyChangedItem("Control1ResultVariable", this, _control1ResultVariable, value);
				_control1ResultVariable = value;
			}
		}

		string _control2ResultVariable;
		[DisplayName("Control 2 Result Variable")]
		[Category("Behavior")]
		[Description("The name of a variable that will contain the value entered into the second control by the user once the task has completed.")]
		public string Control2ResultVariable {
			get { return _control2ResultVariable; }
			set {
				TaskCore.AddUndoPropertyChangedItem("Control2ResultVariable", this, _control2ResultVariable, value);
				_control2ResultVariable = value;
			}
		}

		string _control3ResultVariable;
		[DisplayName("Control 3 Result Variable")]
		[Category("Behavior")]
		[Description("The name of a variable that will contain the value entered into the third control by the user once the task has completed.")]
		public string Control3ResultVariable {
			get { return _control3ResultVariable; }
			set {
				TaskCore.AddUndoPropertyChangedItem("Control3ResultVariable", this, _control3ResultVariable, value);
				_control3ResultVariable = value;
			}
		}

		string _control4ResultVariable;
		[DisplayName("Control 4 Result Variable")]
		[Category("Behavior")]
		[Description("The name of a variable that will contain the value entered into the fourth control by the user once the task has completed.")]
		public string Control4ResultVariable {
			get { return _control4ResultVariable; }
			set {
				TaskCore.AddUndoPropertyChangedItem("Control4ResultVariable", this, _control4ResultVariable, value);
				_control4ResultVariable = value;
			}
		}

		/// <summary>
		/// Passed to the form only for the OneComboBox layout; the other layouts never read it.
		/// </summary>
		string[] _comboBoxItems;
		[DisplayName("ComboBox Items")]
		[Category("Behavior")]
		[Description("A list of items that will show in the combobox if one exists on the input dialog.")]
		public string[] ComboBoxItems {
			get { return _comboBoxItems; }
			set {
				TaskCore.AddUndoPropertyChangedItem("ComboBoxItems", this, _comboBoxItems, value);
				_comboBoxItems = value;
			}
		}

		/// <summary>
		/// Receives the DialogResult value itself, not text, whenever the name is non-empty, on OK
		/// and on Cancel alike.
		/// </summary>
		string _dialogResultVariable;
		[DisplayName("Dialog Result Variable")]
		[Category("Behavior")]
		[Description("The name of a variable that will contain 'OK' or 'Cancel' based on how the user dismissed the input dialog at runtime.  This variable can be referenced in subsequent tasks to alter behavior based on the user's response.")]
		public string DialogResultVariable {
			get { return _dialogResultVariable; }
			set {
				TaskCore.AddUndoPropertyChangedItem("DialogResultVariable", this, _dialogResultVariable, value);
				_dialogResultVariable = value;
			}
		}

		void CommonConstructor() {
		}

		public UserInputTask() {
			CommonConstructor();
		}

		/// <summary>
		/// TaskCore is read first because every following property setter calls
		/// TaskCore.AddUndoPropertyChangedItem. Each key matches the one GetObjectData writes, so a
		/// rename must be made in both places.
		/// </summary>
		protected UserInputTask(SerializationInfo info, StreamingContext context) {
			CommonConstructor();

			string version = info.GetString("UserInputTaskVersion");
			switch (version) {
				case "1":
					TaskCore = (ITaskCore)info.GetValue("TaskCore", typeof(ITaskCore));
					UserInputType = (UserInputType)info.GetValue("UserInputType", typeof(UserInputType));
					DialogResult = (DialogResult)info.GetValue("DialogResult", typeof(DialogResult));
					RunResultIfUserCancels = (RunResult)info.GetValue("RunResultIfUserCancels", typeof(RunResult));
					Control1Label = info.GetString("Control1Label");
					Control2Label = info.GetString("Control2Label");
					Control3Label = info.GetString("Control3Label");
					Control4Label = info.GetString("Control4Label");
					Control1ResultVariable = info.GetString("Control1ResultVariable");
					Control2ResultVariable = info.GetString("Control2ResultVariable");
					Control3ResultVariable = info.GetString("Control3ResultVariable");
					Control4ResultVariable = info.GetString("Control4ResultVariable");
					ComboBoxItems = (string[])info.GetValue("ComboBoxItems", typeof(string[]));
					DialogResultVariable = info.GetString("DialogResultVariable");
					break;
				default:
					throw new SerializationException("Version not recognized");
			}
		}

		/// <summary>
		/// Saves every field, including the DialogResult left by the last run, under the keys the
		/// serialization constructor reads back.
		/// </summary>
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public void GetObjectData(SerializationInfo info, StreamingContext context) {
			info.AddValue("UserInputTaskVersion", _version);
			info.AddValue("TaskCore", _taskCore);
			info.AddValue("UserInputType", _userInputType);
			info.AddValue("DialogResult", _dialogResult);
			info.AddValue("RunResultIfUserCancels", _runResultIfUserCancels);
			info.AddValue("Control1Label", _control1Label);
			info.AddValue("Control2Label", _control2Label);
			info.AddValue("Control3Label", _control3Label);
			info.AddValue("Control4Label", _control4Label);
			info.AddValue("Control1ResultVariable", _control1ResultVariable);
			info.AddValue("Control2ResultVariable", _control2ResultVariable);
			info.AddValue("Control3ResultVariable", _control3ResultVariable);
			info.AddValue("Control4ResultVariable", _control4ResultVariable);
			info.AddValue("ComboBoxItems", _comboBoxItems);
			info.AddValue("DialogResultVariable", _dialogResultVariable);
		}

		public void Run() {
			// The form is built for the layout up front. Labels are set through the
			// IUserInputControl view of it, while results are read later from the form's own
			// properties.
			UserInputForm form = new UserInputForm(UserInputType);
			IUserInputControl iUserInputControl = form;
			// Labels go only to controls that the layout has. An unknown layout throws
			// NotSupportedException before any dialog is shown.
			switch (UserInputType) {
				case UserInputType.OneTextBox:
					iUserInputControl.TextBox1Label = Control1Label;
					break;
				case UserInputType.OneCheckBox:
					iUserInputControl.CheckBox1Label = Control1Label;
					break;
				case UserInputType.OneComboBox:
					iUserInputControl.ComboBox1Label = Control1Label;
					iUserInputControl.ComboBox1Items = ComboBoxItems;
					break;
				case UserInputType.TwoTextBoxes:
					iUserInputControl.TextBox1Label = Control1Label;
					iUserInputControl.TextBox2Label = Control2Label;
					break;
				case UserInputType.TwoCheckBoxes:
					iUserInputControl.CheckBox1Label = Control1Label;
					iUserInputControl.CheckBox2Label = Control2Label;
					break;
				case UserInputType.TwoRadioButtons:
					iUserInputControl.RadioButton1Label = Control1Label;
					iUserInputControl.RadioButton2Label = Control2Label;
					break;
				case UserInputType.ThreeTextBoxes:
					iUserInputControl.TextBox1Label = Control1Label;
					iUserInputControl.TextBox2Label = Control2Label;
					iUserInputControl.TextBox3Label = Control3Label;
					break;
				case UserInputType.ThreeCheckBoxes:
					iUserInputControl.CheckBox1Label = Control1Label;
					iUserInputControl.CheckBox2Label = Control2Label;
					iUserInputControl.CheckBox3Label = Control3Label;
					break;
				case UserInputType.ThreeRadioButtons:
					iUserInputControl.RadioButton1Label = Control1Label;
					iUserInputControl.RadioButton2Label = Control2Label;
					iUserInputControl.RadioButton3Label = Control3Label;
					break;
				case UserInputType.FourRadioButtons:
					iUserInputControl.RadioButton1Label = Control1Label;
					iUserInputControl.RadioButton2Label = Control2Label;
					iUserInputControl.RadioButton3Label = Control3Label;
					iUserInputControl.RadioButton4Label = Control4Label;
					break;
				default:
					throw new NotSupportedException();
			}
			// Blocks until the user closes the dialog.
			DialogResult result = form.ShowDialog();
			DialogResult = result;
			// Written before the OK check, so a later task can branch on Cancel as well as on OK.
			if (!string.IsNullOrEmpty(DialogResultVariable))
				TaskCore.SetVariable(DialogResultVariable, result);
			// Example: with TwoTextBoxes, Control1ResultVariable set and Control2ResultVariable
			// empty, only the first text box's value is stored. Any result other than OK stores no
			// control values.
			if (result == DialogResult.OK) {
				switch (this.UserInputType) {
					case UserInputType.OneTextBox:
						if (!string.IsNullOrEmpty(Control1ResultVariable))
							TaskCore.SetVariable(Control1ResultVariable, form.TextBox1);
						break;
					case UserInputType.OneCheckBox:
						if (!string.IsNullOrEmpty(Control1ResultVariable))
							TaskCore.SetVariable(Control1ResultVariable, form.CheckBox1);
						break;
					case UserInputType.OneComboBox:
						if (!string.IsNullOrEmpty(Control1ResultVariable))
							TaskCore.SetVariable(Control1ResultVariable, form.ComboBox1);
						break;
					case UserInputType.TwoTextBoxes:
						if (!string.IsNullOrEmpty(Control1ResultVariable))
							TaskCore.SetVariable(Control1ResultVariable, form.TextBox1);
						if (!string.IsNullOrEmpty(Control2ResultVariable))
							TaskCore.SetVariable(Control2ResultVariable, form.TextBox2);
						break;
					case UserInputType.TwoCheckBoxes:
						if (!string.IsNullOrEmpty(Control1ResultVariable))
							TaskCore.SetVariable(Control1ResultVariable, form.CheckBox1);
						if (!string.IsNullOrEmpty(Control2ResultVariable))
							TaskCore.SetVariable(Control2ResultVariable, form.CheckBox2);
						break;
					case UserInputType.TwoRadioButtons:
						if (!string.IsNullOrEmpty(Control1ResultVariable))
							TaskCore.SetVariable(Control1ResultVariable, form.RadioButton1);
						if (!string.IsNullOrEmpty(Control2ResultVariable))
							TaskCore.SetVariable(Control2ResultVariable, form.RadioButton2);
						break;
					case UserInputType.ThreeTextBoxes:
						if (!string.IsNullOrEmpty(Control1ResultVariable))
							TaskCore.SetVariable(Control1ResultVariable, form.TextBox1);
						if (!string.IsNullOrEmpty(Control2ResultVariable))
							TaskCore.SetVariable(Control2ResultVariable, form.TextBox2);
						if (!string.IsNullOrEmpty(Control3ResultVariable))
							TaskCore.SetVariable(Control3ResultVariable, form.TextBox3);
						break;
					case UserInputType.ThreeCheckBoxes:
						if (!string.IsNullOrEmpty(Control1ResultVariable))
							TaskCore.SetVariable(Control1ResultVariable, form.CheckBox1);
						if (!string.IsNullOrEmpty(Control2ResultVariable))
							TaskCore.SetVariable(Control2ResultVariable, form.CheckBox2);
						if (!string.IsNullOrEmpty(Control3ResultVariable))
							TaskCore.SetVariable(Control3ResultVariable, form.CheckBox3);
						break;
					case UserInputType.ThreeRadioButtons:
						if (!string.IsNullOrEmpty(Control1ResultVariable))
							TaskCore.SetVariable(Control1ResultVariable, form.RadioButton1);
						if (!string.IsNullOrEmpty(Control2ResultVariable))
							TaskCore.SetVariable(Control2ResultVariable, form.RadioButton2);
						if (!string.IsNullOrEmpty(Control3ResultVariable))
							TaskCore.SetVariable(Control3ResultVariable, form.RadioButton3);
						break;
					case UserInputType.FourRadioButtons:
						if (!string.IsNullOrEmpty(Control1ResultVariable))
							TaskCore.SetVariable(Control1ResultVariable, form.RadioButton1);
						if (!string.IsNullOrEmpty(Control2ResultVariable))
							TaskCore.SetVariable(Control2ResultVariable, form.RadioButton2);
						if (!string.IsNullOrEmpty(Control3ResultVariable))
							TaskCore.SetVariable(Control3ResultVariable, form.RadioButton3);
						if (!string.IsNullOrEmpty(Control4ResultVariable))
							TaskCore.SetVariable(Control4ResultVariable, form.RadioButton4);
						break;
					default:
						throw new NotSupportedException();
				}
			}
			// Disposed only after every value has been read from the form's properties.
			form.Dispose();
			// Only Cancel changes the run result. A dialog closed with any other result leaves it
			// untouched and raises no error.
			if (result == DialogResult.Cancel) {
				TaskCore.RunResult = RunResultIfUserCancels;
			}
			// Only the Failed setting raises an error. Every other cancel result ends the task
			// normally.
			if (result == DialogResult.Cancel) {
				if (RunResultIfUserCancels == RunResult.Failed) {
					throw new InvalidOperationException(string.Format("User selected {0}.", result));
				}
			}
		}

		/// <summary>
		/// Must be called before any property is set, since the setters use TaskCore.
		/// </summary>
		public void Initialize(ITaskCore taskCore) {
			TaskCore = taskCore;
		}

		/// <summary>
		/// Nothing is cleared here: DialogResult keeps the last run's value until the next run
		/// overwrites it.
		/// </summary>
		public void Reset() {
		}
	}
}
