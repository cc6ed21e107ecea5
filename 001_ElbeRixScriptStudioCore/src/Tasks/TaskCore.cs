/*
 * Wraps a task implementation with what the designer and the runner need: identity and settings,
 * input and output sockets, run results and expression overrides. Setters of the task settings
 * record undo items through the parent snippet, which also supplies variables, logging and zoom.
 * The property grid sees the task through ICustomTypeDescriptor, which appends the
 * implementation's properties as descriptors that read and write through this task. Before a run
 * EvaluateExpressions writes expression results onto properties; after it NextConnections picks
 * the outgoing connections, and Reset clears the run state. GetObjectData writes a versioned set
 * of fields that the protected constructor reads back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Windows.Forms;
using ElbeRix.ScriptStudio.Core.ComponentModel;
using ElbeRix.ScriptStudio.Core.Connections;
using ElbeRix.ScriptStudio.Core.Data;
using ElbeRix.ScriptStudio.Core.Design.PropertyEditors;
using ElbeRix.ScriptStudio.Core.Expressions;
using ElbeRix.ScriptStudio.Core.Serialization;

namespace ElbeRix.ScriptStudio.Core.Tasks
{
    /// <summary>
    /// The host side of every task: it owns the task's sockets, settings and run state, hands
    /// variables, logging and undo to its snippet, and shows the implementation's properties
    /// beside its own in the property grid.
    /// </summary>
    [Serializable]
    public class TaskCore : ITaskCore, IScriptFlow, ISerializable, ICustomTypeDescriptor
    {
        #region Constants

        /// <summary>
        /// Written as TaskCoreVersion; the deserialization constructor accepts only "1" and throws
        /// on anything else, so a change to the stored fields needs a new value here and a matching
        /// case there.
        /// </summary>
        private const string _version = "1";

        #endregion

        #region Fields

        private ITaskImplementation _taskImplementation;
        /// <summary>
        /// -1 means the task has not been numbered by a surface yet; Clone puts a copy back to -1.
        /// </summary>
        private int _id = -1;
        private string _taskInstanceName;
        private bool _stopOnError = true;
        private string _condition;
        private bool _createErrorOutputSocket;
        private bool _disable;
        private bool _notifyParent = true;
        private InputConnectionsBehavior _inputConnectionsBehavior = InputConnectionsBehavior.WaitForAllInputs;
        /// <summary>
        /// Position at zoom 1; Location scales it by the snippet's zoom on every read and write.
        /// </summary>
        private PointF _locationUnzoomed;
        /// <summary>
        /// Not written by GetObjectData, so it is never saved.
        /// </summary>
        private PointF _locationOnBeginMove;
        private NotifyingCollection<IInput> _inputs = new NotifyingCollection<IInput>();
        private NotifyingCollection<IOutput> _outputs = new NotifyingCollection<IOutput>();
        private List<string> _hiddenProperties = new List<string>();
        private ExpressionCollection _expressions = new ExpressionCollection();

        /// <summary>
        /// None of the run-state and host fields below is serialized. Field initializers still run
        /// in the deserialization constructor, so a loaded task starts with RunResult None, no
        /// exception and no parent snippet or control.
        /// </summary>
        private RunResult _runResult = RunResult.None;
        private DateTime? _timeFinished;
        private Exception _exception;
        /// <summary>
        /// Reset sets this back to 0 before each run.
        /// </summary>
        private int _inputsArrived;
        private ProgramSnippet _parentSnippet;
        private TaskControl _control;

        #endregion

        #region Events

        /// <summary>
        /// Raised by every RunResult assignment, including one that stores the same value.
        /// </summary>
        internal event EventHandler RunResultChanged;
        internal event EventHandler TaskInstanceNameOrIDChanged;
        internal event EventHandler InvalidateRequested;
        internal event EventHandler Deleting;
        internal event VariableEventHandler CreateVariableRequested;

        #endregion

        #region Constructors

        /// <summary>
        /// A new task has one input and one output and the ID -1 until a surface numbers it. The
        /// implementation is initialized last, so it can change the sockets and hide settings.
        /// </summary>
        public TaskCore(ITaskImplementation taskImplementation)
        {
            this.TaskImplementation = taskImplementation;
            // The default name is the implementation's type name, so every new task of one type
            // starts with the same name.
            this._taskInstanceName = taskImplementation.TaskTypeName;
            // Sockets are added while ParentSnippet is still null, so they record no undo item.
            this.AddNewInput();
            this.AddNewOutput();
            // The check handler is hooked in both constructors, since the deserialization
            // constructor builds a fresh task without running this one.
            this._expressions.ListChanged += this.Expressions_ListChanged;
            taskImplementation.Initialize(this);
        }

        #endregion

        #region Task settings

        [Browsable(false)]
        public ITaskImplementation TaskImplementation
        {
            get { return _taskImplementation; }
            private set { _taskImplementation = value; }
        }

        [Category("Task")]
        [ReadOnly(true)]
        [Description("The number that identifies the task in the program and in the log.")]
        public virtual int ID
        {
            get { return _id; }
            internal set
            {
                _id = value;
                // The ID records no undo item, but it raises the event that redraws the shown name
                // and ID.
                this.OnTaskInstanceNameOrIDChanged();
            }
        }

        [Browsable(false)]
        public string Name
        {
            get { return this.TaskInstanceName; }
            set { this.TaskInstanceName = value; }
        }

        [Category("Task")]
        [DisplayName("Name")]
        [Description("The name shown on the task and in the log.")]
        public string TaskInstanceName
        {
            get { return _taskInstanceName; }
            set
            {
                // The undo item stores the old value before the assignment, so undo restores it;
                // an item is recorded even when the value does not change.
                this.AddUndoPropertyChangedItem("TaskInstanceName", this, _taskInstanceName, value);
                _taskInstanceName = value;
                this.OnTaskInstanceNameOrIDChanged();
            }
        }

        [Category("Behavior")]
        [DisplayName("Stop On Error")]
        [Description("When true, the tasks after this one do not run if it fails.")]
        public bool StopOnError
        {
            get { return _stopOnError; }
            set
            {
                this.AddUndoPropertyChangedItem("StopOnError", this, _stopOnError, value);
                _stopOnError = value;
            }
        }

        [Category("Behavior")]
        [Description("An expression that must be true for the task to run. When it is false the task is skipped.")]
        [Editor(typeof(ConditionEditor), typeof(UITypeEditor))]
        public string Condition
        {
            get { return _condition; }
            set
            {
                this.AddUndoPropertyChangedItem("Condition", this, _condition, value);
                _condition = value;
            }
        }

        [Category("Behavior")]
        [Description("When true, the task is skipped.")]
        public bool Disable
        {
            get { return _disable; }
            set
            {
                this.AddUndoPropertyChangedItem("Disable", this, _disable, value);
                _disable = value;
                // Repaints the task so that the surface shows it as disabled or enabled.
                this.Invalidate();
            }
        }

        /// <summary>
        /// The error output is the last output; the flow takes it when the task fails.
        /// </summary>
        [Category("Behavior")]
        [DisplayName("Create Error Output Socket")]
        [Description("When true, the task gets an extra output that is taken when it fails.")]
        public bool CreateErrorOutputSocket
        {
            get { return _createErrorOutputSocket; }
            set
            {
                // Without this return, setting true twice would add a second extra output, and
                // setting false twice would remove an ordinary output.
                if (value == _createErrorOutputSocket)
                    return;
                try
                {
                    // The chain groups the property change with the socket added or removed into
                    // one undo step; the finally block closes it even if the socket change throws.
                    this.BeginUndoChain("Create Error Output Socket");
                    this.AddUndoPropertyChangedItem("CreateErrorOutputSocket", this, _createErrorOutputSocket, value);
                    _createErrorOutputSocket = value;
                    // The error output is appended as the last output. Example: with one output,
                    // setting true gives two, and index 1 is the error output; setting false
                    // removes index Count - 1, relying on it still being that output.
                    if (value)
                        this.AddNewOutput();
                    else
                        this.RemoveOutput(this.Outputs.Count - 1);
                }
                finally
                {
                    this.EndUndoChain("Create Error Output Socket");
                }
                // Runs after the chain is closed, so the redraw shows the final set of sockets.
                this.Invalidate();
            }
        }

        [Category("Behavior")]
        [DisplayName("Input Connections Behavior")]
        [Description("Whether the task waits for every input connection or runs once for each.")]
        public InputConnectionsBehavior InputConnectionsBehavior
        {
            get { return _inputConnectionsBehavior; }
            set
            {
                this.AddUndoPropertyChangedItem("InputConnectionsBehavior", this, _inputConnectionsBehavior, value);
                _inputConnectionsBehavior = value;
            }
        }

        /// <summary>
        /// A failure of a task inside a container with this set fails the container too.
        /// </summary>
        [Category("Behavior")]
        [DisplayName("Notify Parent")]
        [Description("When true, a failure of this task inside a container also fails the container.")]
        public bool NotifyParent
        {
            get { return _notifyParent; }
            set
            {
                this.AddUndoPropertyChangedItem("NotifyParent", this, _notifyParent, value);
                _notifyParent = value;
            }
        }

        [Category("Behavior")]
        [Description("Expressions that set the task's properties just before it runs.")]
        [Editor(typeof(ExpressionCollectionEditor), typeof(UITypeEditor))]
        public ExpressionCollection Expressions
        {
            // The grid's collection editor edits this collection in place; a whole collection is
            // swapped in only through ExpressionsForEdit.
            get { return _expressions; }
        }

        [Browsable(false)]
        public ExpressionCollection ExpressionsForEdit
        {
            get { return _expressions; }
            set
            {
                // Unhooking keeps the old collection from running checks for this task after it is
                // replaced.
                _expressions.ListChanged -= this.Expressions_ListChanged;
                _expressions = value;
                _expressions.ListChanged += this.Expressions_ListChanged;
            }
        }

        /// <summary>
        /// Each entry may be a property's Name or its DisplayName; IsHidden matches either.
        /// </summary>
        [Browsable(false)]
        public List<string> HiddenProperties
        {
            get { return _hiddenProperties; }
        }

        [Browsable(false)]
        public NotifyingCollection<IInput> Inputs
        {
            get { return _inputs; }
        }

        [Browsable(false)]
        public NotifyingCollection<IOutput> Outputs
        {
            get { return _outputs; }
        }

        #endregion

        #region Run state

        [Category("Run")]
        [DisplayName("Run Result")]
        [ReadOnly(true)]
        public RunResult RunResult
        {
            get { return _runResult; }
            set
            {
                // Run results record no undo item, unlike the task settings.
                _runResult = value;
                if (RunResultChanged != null)
                {
                    RunResultChanged(this, new EventArgs());
                }
            }
        }

        [Category("Run")]
        [DisplayName("Time Finished")]
        [ReadOnly(true)]
        public DateTime? TimeFinished
        {
            get { return _timeFinished; }
            set { _timeFinished = value; }
        }

        [Browsable(false)]
        public Exception Exception
        {
            get { return _exception; }
            set { _exception = value; }
        }

        [Category("Run")]
        [DisplayName("Last Error")]
        [ReadOnly(true)]
        public string LastError
        {
            // Gives an empty string, not null, when the last run raised no exception.
            get { return this.Exception == null ? string.Empty : this.Exception.Message; }
        }

        /// <summary>
        /// How many input connections have delivered the flow in this run.
        /// </summary>
        internal int InputsArrived
        {
            get { return _inputsArrived; }
            set { _inputsArrived = value; }
        }

        #endregion

        #region Host links

        internal ProgramSnippet ParentSnippet
        {
            get { return _parentSnippet; }
            set { _parentSnippet = value; }
        }

        internal TaskControl Control
        {
            get { return _control; }
            set { _control = value; }
        }

        internal bool IsContainerTask
        {
            // True for any subclass that implements IContainerTaskCore.
            get { return this is IContainerTaskCore; }
        }

        internal PointF LocationUnzoomed
        {
            get { return _locationUnzoomed; }
            set { _locationUnzoomed = value; }
        }

        internal PointF LocationOnBeginMove
        {
            get { return _locationOnBeginMove; }
            set { _locationOnBeginMove = value; }
        }

        [Browsable(false)]
        public float ZoomFactor
        {
            // Without a snippet the zoom is 1, so Location equals LocationUnzoomed.
            get { return this.ParentSnippet == null ? 1f : this.ParentSnippet.ZoomFactor; }
        }

        [Browsable(false)]
        public PointF Location
        {
            // Example: an unzoomed point of (100, 50) at zoom 2 reads as (200, 100); writing (300,
            // 300) at zoom 1.5 stores (200, 200).
            get { return new PointF(this.LocationUnzoomed.X * this.ZoomFactor, this.LocationUnzoomed.Y * this.ZoomFactor); }
            set { this.LocationUnzoomed = new PointF(value.X / this.ZoomFactor, value.Y / this.ZoomFactor); }
        }

        /// <summary>
        /// The implementation's properties that an expression can set: writable, not hidden, and
        /// either visible and not marked ExpressionOverrideAllowed(false) or, like an override
        /// that only expressions set, marked ExpressionOverrideAllowed(true).
        /// </summary>
        internal PropertyDescriptorCollection PropertiesThatCanHaveAnExpression
        {
            get
            {
                // A new collection is built on each read, so it reflects the current
                // HiddenProperties.
                PropertyDescriptorCollection ret = new PropertyDescriptorCollection(null);
                foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(this.TaskImplementation))
                {
                    ExpressionOverrideAllowedAttribute allowed = pd.Attributes[typeof(ExpressionOverrideAllowedAttribute)] as ExpressionOverrideAllowedAttribute;
                    // A read-only or hidden property is never included. Without the attribute,
                    // inclusion follows Browsable; with it, Allow alone decides, so Allow=true
                    // admits a [Browsable(false)] property and Allow=false drops a browsable one.
                    if (!pd.IsReadOnly && !this.IsHidden(pd) && (allowed == null ? pd.IsBrowsable : allowed.Allow))
                    {
                        // The wrapped descriptor routes each set through this task, which also
                        // repaints it.
                        ret.Add(this.CreateImplementationPropertyDescriptor(pd));
                    }
                }
                return ret;
            }
        }

        #endregion

        #region Sockets

        public IInput AddNewInput()
        {
            // The socket is built with its owning task, then added at the end of the list.
            Input input = new Input(this);
            this.Inputs.Add(input);
            return input;
        }

        public IOutput AddNewOutput()
        {
            Output output = new Output(this);
            this.Outputs.Add(output);
            return output;
        }

        public void RemoveInput(int index)
        {
            // Connections are dropped before the socket is removed, so no connection is left
            // pointing at a removed socket; a bad index throws from the indexer first.
            DisconnectAll(this.Inputs[index].Connections);
            this.Inputs.RemoveAt(index);
        }

        public void RemoveOutput(int index)
        {
            DisconnectAll(this.Outputs[index].Connections);
            this.Outputs.RemoveAt(index);
        }

        /// <summary>
        /// Drops every connection but keeps all sockets in place.
        /// </summary>
        internal void ClearConnections()
        {
            foreach (IInput input in this.Inputs)
            {
                DisconnectAll(input.Connections);
            }
            foreach (IOutput output in this.Outputs)
            {
                DisconnectAll(output.Connections);
            }
        }

        private static void DisconnectAll(BindingList<IConnection> connections)
        {
            // Disconnecting removes the connection from this list, so a copy is walked.
            foreach (IConnection connection in new List<IConnection>(connections))
            {
                // Each Disconnect takes the connection out of the list passed in, which is why a
                // copy is walked.
                connection.Disconnect();
            }
        }

        /// <summary>
        /// The default flow: every connection of the outputs, or, with an error output, that
        /// output alone after a failure and the other outputs otherwise.
        /// </summary>
        [Browsable(false)]
        public List<IConnection> NextConnections
        {
            get
            {
                List<IConnection> connections = new List<IConnection>();
                // -1 means there is no error output; then every output's connections are taken.
                int errorOutputIndex = this.CreateErrorOutputSocket ? this.Outputs.Count - 1 : -1;
                bool failed = this.RunResult == RunResult.Failed;
                for (int i = 0; i < this.Outputs.Count; i++)
                {
                    // Example: three outputs with the error output at index 2. After Failed only i
                    // = 2 passes (true == true); after any other RunResult only i = 0 and 1 pass
                    // (false == false).
                    if ((errorOutputIndex < 0) || ((i == errorOutputIndex) == failed))
                    {
                        connections.AddRange(this.Outputs[i].Connections);
                    }
                }
                return connections;
            }
        }

        #endregion

        #region Running

        internal void Run()
        {
            // Only calls the implementation; RunResult, TimeFinished and Exception are not set
            // here.
            this.TaskImplementation.Run();
        }

        internal virtual void Reset()
        {
            // Run state is cleared first, and RunResult is set last among the task's own fields,
            // so RunResultChanged handlers see a fully reset task before the implementation
            // resets.
            this.InputsArrived = 0;
            this.Exception = null;
            this.TimeFinished = null;
            this.RunResult = RunResult.None;
            this.TaskImplementation.Reset();
        }

        /// <summary>
        /// Sets each property named by an expression to the expression's value.
        /// </summary>
        internal void EvaluateExpressions()
        {
            // Expressions run in collection order, so a later one that sets the same property
            // wins; an exception stops the loop with the earlier values already set.
            foreach (Expression expression in this.Expressions)
            {
                // Variables of every scope are fetched again for each expression, so a value set
                // by an earlier step is seen.
                object value = ExpressionUtility.EvaluateExpression(expression.PropertyType, expression.ExpressionText, this.GetVariables(VariableScopes.All));
                expression.SetValue(this, value);
            }
        }

        /// <summary>
        /// An expression added to the task is checked against the variables in scope as the
        /// Expressions editor adds it: Flee's ExpressionCompileException (UndefinedName for a name
        /// not known yet) or ArgumentNullException for an empty expression reaches the editor,
        /// with the expression already in the collection.
        /// </summary>
        private void Expressions_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Only additions are checked; a changed or replaced expression (ItemChanged) is not.
            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                Expression expression = this._expressions[e.NewIndex];
                // The result is discarded; the call is made only for the exception it throws on a
                // bad expression.
                ExpressionUtility.EvaluateExpression(expression.PropertyType, expression.ExpressionText, this.GetVariables(VariableScopes.All));
            }
        }

        public T EvaluateExpression<T>(string expression)
        {
            return ExpressionUtility.EvaluateExpression<T>(expression, this.GetVariables(VariableScopes.All));
        }

        #endregion

        #region Variables and log

        public object SetVariable(string name, object newValue)
        {
            // Variables live in the parent snippet; this returns whatever the snippet returns.
            return this.ParentSnippet.SetVariable(name, newValue);
        }

        public void RemoveVariable(string name)
        {
            this.ParentSnippet.RemoveVariable(name);
        }

        public VariableCollection GetVariables(VariableScopes scopes)
        {
            return this.ParentSnippet.GetVariables(scopes);
        }

        public Variable GetVariable(string name)
        {
            // The lookup runs over every scope, not only the writable one.
            return this.GetVariables(VariableScopes.All)[name];
        }

        public void Log(string logText)
        {
            // The task is passed along so the snippet knows which task wrote the line.
            this.ParentSnippet.Log(this, logText);
        }

        public void Log(string format, params object[] args)
        {
            // string.Format throws a FormatException when the placeholders do not match args.
            this.Log(string.Format(format, args));
        }

        #endregion

        #region Design surface

        public void Invalidate()
        {
            // The surface listens to this event to repaint the task.
            if (InvalidateRequested != null)
            {
                InvalidateRequested(this, new EventArgs());
            }
        }

        public string GetToolTip()
        {
            // A task with no control yet shows an empty tooltip.
            return this.Control == null ? string.Empty : this.Control.GetToolTip();
        }

        public void SetToolTip(string message, string title, ToolTipIcon icon)
        {
            if (this.Control != null)
            {
                this.Control.SetToolTip(message, title, icon);
            }
        }

        internal virtual TaskControl CreateControl()
        {
            // An existing control is kept and pointed at this task; a new one is made only when
            // there is none, and it is stored for later calls.
            TaskControl control = this.Control;
            if (control == null)
            {
                control = new TaskControl(this);
                this.Control = control;
            }
            else
            {
                control.TaskCore = this;
            }
            return control;
        }

        /// <summary>
        /// Takes the task off its snippet; its connections are removed with undo items of their
        /// own.
        /// </summary>
        internal virtual void Delete()
        {
            // Raised before anything is removed, so handlers still see the task's connections and
            // snippet.
            if (Deleting != null)
            {
                Deleting(this, new EventArgs());
            }
            // Connections go first, so the task leaves its snippet with no links to other tasks.
            this.ClearConnections();
            if (this.ParentSnippet != null)
            {
                this.ParentSnippet.Tasks.Remove(this);
            }
        }

        /// <summary>
        /// A deep copy for the clipboard; it has no ID until it is added to a surface.
        /// </summary>
        internal TaskCore Clone()
        {
            // The copy is made through ProgramSerialization, and its ID is reset so that the
            // surface it is added to numbers it.
            TaskCore clone = ProgramSerialization.Clone(this);
            clone._id = -1;
            return clone;
        }

        private void OnTaskInstanceNameOrIDChanged()
        {
            if (TaskInstanceNameOrIDChanged != null)
            {
                TaskInstanceNameOrIDChanged(this, new EventArgs());
            }
        }

        #endregion

        #region Undo

        // A task that is not on a snippet yet, or is being loaded, records no undo.
        public void AddUndoItem(string displayText, object undoObjectInstance, string undoMethodOrPropertyName, object[] undoArguments, object redoObjectInstance, string redoMethodOrPropertyName, object[] redoArguments)
        {
            if (this.ParentSnippet != null)
                this.ParentSnippet.AddUndoItem(displayText, undoObjectInstance, undoMethodOrPropertyName, undoArguments, redoObjectInstance, redoMethodOrPropertyName, redoArguments);
        }

        public void AddUndoItem(string displayText, object undoObjectInstance, string undoMethodOrPropertyName, object[] undoArguments, object[] redoArguments)
        {
            if (this.ParentSnippet != null)
                this.ParentSnippet.AddUndoItem(displayText, undoObjectInstance, undoMethodOrPropertyName, undoArguments, redoArguments);
        }

        public void AddUndoItem(string displayText, object undoObjectInstance, string undoMethodOrPropertyName, object undoArgument, object redoArgument)
        {
            if (this.ParentSnippet != null)
                this.ParentSnippet.AddUndoItem(displayText, undoObjectInstance, undoMethodOrPropertyName, undoArgument, redoArgument);
        }

        public void AddUndoPropertyChangedItem(string propertyName, object undoObjectInstance, object previousValue, object newValue)
        {
            // Example: propertyName "StopOnError", task name "Copy File" and newValue false give
            // "Set 'StopOnError' of 'Copy File' to 'False'".
            string displayText = string.Format("Set '{0}' of '{1}' to '{2}'", propertyName, this.TaskInstanceName, newValue);
            // propertyName is also the member that undo and redo set on undoObjectInstance, so it
            // must be the exact property name, not a display name.
            this.AddUndoItem(displayText, undoObjectInstance, propertyName, previousValue, newValue);
        }

        public void BeginUndoChain(string displayText)
        {
            // Chains are kept by the program, not by the snippet; each Begin needs a matching End,
            // which CreateErrorOutputSocket ensures with try/finally.
            if (this.ParentSnippet != null)
                this.ParentSnippet.Program.BeginUndoChain(displayText);
        }

        public void EndUndoChain(string displayText)
        {
            if (this.ParentSnippet != null)
                this.ParentSnippet.Program.EndUndoChain(displayText);
        }

        // Not private: the undo item looks the method up on the task's runtime type, which may be
        // a ContainerTaskCore.
        internal void UndoExpressionsChanged(ExpressionCollection expressions)
        {
            // Goes through the setter, so the check handler moves to the restored collection.
            this.ExpressionsForEdit = expressions;
        }

        #endregion

        #region Properties shown in the property grid

        /// <summary>
        /// The implementation's visible, not hidden properties, each read and written through
        /// this task so that the grid and expressions can edit them.
        /// </summary>
        private PropertyDescriptorCollection GetImplementationProperties(Attribute[] attributes)
        {
            PropertyDescriptorCollection ret = new PropertyDescriptorCollection(null);
            foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(this.TaskImplementation, attributes))
            {
                // Hidden entries are matched by name or display name, so Initialize can hide
                // either.
                if (pd.IsBrowsable && !this.IsHidden(pd))
                {
                    ret.Add(this.CreateImplementationPropertyDescriptor(pd));
                }
            }
            return ret;
        }

        private PropertyDescriptor CreateImplementationPropertyDescriptor(PropertyDescriptor pd)
        {
            // The attributes are copied so that the wrapped descriptor keeps Category, Editor and
            // ExpressionEditorResultType; ExpressionEditor reads the latter from the descriptor
            // the grid passes to it.
            Attribute[] pdAttributes = new Attribute[pd.Attributes.Count];
            pd.Attributes.CopyTo(pdAttributes, 0);
            // The wrapper reports TaskCore as its component type and keeps the implementation
            // property's name, which the getter and setter use to find the real property on each
            // call.
            return new DynamicPropertyDescriptor(typeof(TaskCore), pd.PropertyType, pd.Name, pd.DisplayName,
                new PropertyGetterEventHandler(this.GetImplementationPropertyValue),
                pd.IsReadOnly ? null : new PropertySetterEventHandler(this.SetImplementationPropertyValue),
                pdAttributes);
        }

        private bool IsHidden(PropertyDescriptor pd)
        {
            return this.HiddenProperties.Contains(pd.Name) || this.HiddenProperties.Contains(pd.DisplayName);
        }

        private object GetImplementationPropertyValue(string propertyName)
        {
            // The name is the one given to the wrapper above, so the lookup finds the same
            // implementation property.
            return TypeDescriptor.GetProperties(this.TaskImplementation)[propertyName].GetValue(this.TaskImplementation);
        }

        private void SetImplementationPropertyValue(string propertyName, object value)
        {
            TypeDescriptor.GetProperties(this.TaskImplementation)[propertyName].SetValue(this.TaskImplementation, value);
            // Each set through the grid or an expression repaints the task.
            this.Invalidate();
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
        {
            PropertyDescriptorCollection ret = new PropertyDescriptorCollection(null);
            // noCustomTypeDesc true reads the class's own properties and keeps this method from
            // calling itself.
            foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(this, attributes, true))
            {
                // HiddenProperties filters the task's own settings too, not only the
                // implementation's.
                if (pd.IsBrowsable && !this.IsHidden(pd))
                {
                    ret.Add(pd);
                }
            }
            // Implementation properties follow the task's own, each as a wrapper that reads and
            // writes through this task.
            foreach (PropertyDescriptor pd in this.GetImplementationProperties(attributes))
            {
                ret.Add(pd);
            }
            return ret;
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            // Null attributes apply no filter.
            return ((ICustomTypeDescriptor)this).GetProperties(null);
        }

        AttributeCollection ICustomTypeDescriptor.GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        string ICustomTypeDescriptor.GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        string ICustomTypeDescriptor.GetComponentName()
        {
            // The component name is the task's instance name.
            return this.TaskInstanceName;
        }

        TypeConverter ICustomTypeDescriptor.GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
        {
            // The task exposes no events or default property to the grid.
            return null;
        }

        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
        {
            return null;
        }

        object ICustomTypeDescriptor.GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
        {
            return EventDescriptorCollection.Empty;
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
        {
            return EventDescriptorCollection.Empty;
        }

        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
        {
            // Both kinds of descriptor are read through this task: its own properties directly,
            // and the wrapped ones through their getter and setter.
            return this;
        }

        #endregion

        #region Serialization

        protected TaskCore(SerializationInfo info, StreamingContext context)
        {
            // Values are read by key, so their order here need not match GetObjectData.
            string version = info.GetString("TaskCoreVersion");
            switch (version)
            {
                case "1":
                    _taskImplementation = (ITaskImplementation)info.GetValue("TaskImplementation", typeof(ITaskImplementation));
                    _id = info.GetInt32("ID");
                    _taskInstanceName = info.GetString("TaskInstanceName");
                    _stopOnError = info.GetBoolean("StopOnError");
                    _condition = info.GetString("Condition");
                    _createErrorOutputSocket = info.GetBoolean("CreateErrorOutputSocket");
                    _disable = info.GetBoolean("Disable");
                    _notifyParent = info.GetBoolean("NotifyParent");
                    _inputConnectionsBehavior = (InputConnectionsBehavior)info.GetValue("InputConnectionsBehavior", typeof(InputConnectionsBehavior));
                    _locationUnzoomed = (PointF)info.GetValue("LocationUnzoomed", typeof(PointF));
                    _inputs = (NotifyingCollection<IInput>)info.GetValue("Inputs", typeof(NotifyingCollection<IInput>));
                    _outputs = (NotifyingCollection<IOutput>)info.GetValue("Outputs", typeof(NotifyingCollection<IOutput>));
                    _hiddenProperties = (List<string>)info.GetValue("HiddenProperties", typeof(List<string>));
                    _expressions = (ExpressionCollection)info.GetValue("Expressions", typeof(ExpressionCollection));
                    // The handler is hooked again; ParentSnippet and Control stay null until the
                    // host sets them.
                    _expressions.ListChanged += this.Expressions_ListChanged;
                    break;
                default:
                    // Data with any other version is refused rather than read with the wrong field
                    // set.
                    throw new SerializationException("Version not recognized");
            }
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            ProgramSerialization.HandleStandardSerializationSteps(info, context);
            // Every key written here must be read by the same name in the deserialization
            // constructor.
            info.AddValue("TaskCoreVersion", _version);
            info.AddValue("TaskImplementation", this.TaskImplementation);
            info.AddValue("ID", _id);
            info.AddValue("TaskInstanceName", _taskInstanceName);
            info.AddValue("StopOnError", _stopOnError);
            info.AddValue("Condition", _condition);
            info.AddValue("CreateErrorOutputSocket", _createErrorOutputSocket);
            info.AddValue("Disable", _disable);
            info.AddValue("NotifyParent", _notifyParent);
            info.AddValue("InputConnectionsBehavior", _inputConnectionsBehavior);
            info.AddValue("LocationUnzoomed", _locationUnzoomed);
            info.AddValue("Inputs", _inputs);
            info.AddValue("Outputs", _outputs);
            info.AddValue("HiddenProperties", _hiddenProperties);
            // Run state, the parent snippet, the control and LocationOnBeginMove are not written.
            info.AddValue("Expressions", _expressions);
        }

        #endregion
    }
}
