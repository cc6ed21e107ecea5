using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using ElbeRix.ScriptStudio.Core.Tasks;
using ElbeRix.ScriptStudio.Core.Tasks.UserFunctions;
using System.Windows.Forms;
using System.Reflection;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Drawing;
using ElbeRix.ScriptStudio.Core.Expressions;
using ElbeRix.ScriptStudio.Core.Connections;
using ElbeRix.ScriptStudio.Core.Serialization;
using ElbeRix.ScriptStudio.Core.Exceptions;

namespace ElbeRix.ScriptStudio.Core.Data
{
    [Serializable()]
    public class ProgramSnippet : ISerializable, IProgramSnippet
    {
        #region Constants

        private const string _version = "1";

        #endregion


        #region Fields

        private TaskCollection _tasks;
        private Program _program;
        private Point _location = new Point(-16000, -5000);
        private float _zoomFactor = 1f;

        private IProgramSnippet _parentSnippet;
        private int _circularReferenceCounter;
        private VariableCollection _variables = new VariableCollection();
        private VariableCollection _variablesForSerialization;

        private object _runSnippetSyncObject = new object();

        // The engine runs each branch on its own thread, so the variable lists of every snippet
        // are read and changed under this one lock. It is never held while LocalVariableListChanged
        // is raised, because the Variables pane's handler waits for the window's thread, which may
        // be reading the variables itself.
        private static readonly object VariablesLock = new object();

        private static System.Windows.Forms.Timer _notStolenTimer;

        #endregion


        #region Events

        public event ListChangedEventHandler TaskListChanged;

        public event ListChangedEventHandler LocalVariableListChanged;

        #endregion


        #region Constructors

        public ProgramSnippet(Program program, ProgramSnippet parentSnippet)
        {
            CommonConstructor();
            Program = program;
            ParentSnippet = parentSnippet;

            if (Program == null) 
            {
                throw new ArgumentNullException("program");
            }

            TaskCore startTask = new TaskCore(new StartTaskImplementation());
            startTask.ParentSnippet = this;
            Tasks.Add(startTask); 
            startTask.LocationUnzoomed = new PointF(100 + 16110, 50 + 5000);
        }

        private void CommonConstructor()
        {
            Tasks = new TaskCollection();
        }

        static ProgramSnippet()
        {
            _notStolenTimer = new System.Windows.Forms.Timer();
            NotStolenTimer.Interval = 20 * 60 * 1000;
#if DEBUG
            NotStolenTimer.Interval = 5 * 1000;
#endif
            NotStolenTimer.Tick += new EventHandler(NotStolenTimer_Tick);
        }

        #endregion


        #region Properties

        internal TaskCollection Tasks
        { 
            get { return _tasks; }
            private set
            {
                if (_tasks != null)
                {
                    Tasks.ListChanged -= new ListChangedEventHandler(Tasks_ListChanged);
                }

                _tasks = value;

                if (_tasks != null)
                {
                    Tasks.ListChanged += new ListChangedEventHandler(Tasks_ListChanged);
                }
            }
        }
 
        internal Program Program
        {
            get { return _program; }
            private set { _program = value; }
        }

        internal Point Location
        {
            get { return _location; }
            set { _location = value; }
        }

        internal float ZoomFactor
        {
            get { return _zoomFactor; }
            set { _zoomFactor = value; }
        }

        internal bool HasErrors
        {
            get 
            {
                bool hasErrors = false;
                
                foreach (TaskCore tc in Tasks)
                {
                    if (tc.RunResult == RunResult.Failed)
                    {
                        hasErrors = true; break;
                    }
                }

                return hasErrors;
            }
        }

        internal bool HasErrorsWithNotifyParent
        {
            get 
            {
                bool hasErrors = false;
                
                foreach (TaskCore tc in Tasks)
                {
                    if (tc.RunResult == RunResult.Failed && tc.NotifyParent)
                    {
                        hasErrors = true; break;
                    }
                }

                return hasErrors;
            }
        }

        internal virtual IProgramSnippet ParentSnippet
        {
            get { return _parentSnippet; }
            set 
            {
                _parentSnippet = value;
            }
        }

        private int CircularReferenceCounter
        {
            get { return _circularReferenceCounter; }
            set { _circularReferenceCounter = value; }
        }

        private VariableCollection Variables
        {
            get
            {
                lock (VariablesLock)
                {
                    return this.CollectVariables();
                }
            }
        }

        /// <summary>
        /// The local variables and those of the snippets above, each marked with the scope it has
        /// as seen from this snippet.
        /// </summary>
        private VariableCollection CollectVariables()
        {
            {
                VariableCollection variables = new VariableCollection();

                foreach (Variable var in _variables)
                {
                    if (var.VariableScope != VariableScope.Environment && var.VariableScope != VariableScope.CommandLine) 
                    {
                        var.VariableScope = VariableScope.Local;
                    }
                    variables.Add(var);
                }

                if(ParentSnippet != null) 
                {
                    ProgramSnippet pss = ParentSnippet as ProgramSnippet;
                    foreach (Variable var in pss.Variables)
                    {
                        if (var.VariableScope != VariableScope.Environment && var.VariableScope != VariableScope.CommandLine) 
                        {
                            var.VariableScope = VariableScope.HigherLevel;
                        }
                        variables.Add(var);
                    }
                }

                return variables;
                
            }
        }

        private VariableCollection VariablesForEditing
        {
            get
            {
                _variablesForSerialization = null;
                return _variables;
            }
            set
            {
                _variablesForSerialization = null;
                _variables = value;
            }
        }

        private VariableCollection VariablesForSerialization
        {
            get
            {
                VariableCollection toSerialized = VariablesForEditing;

                if (_variablesForSerialization == null)
                {
                    _variablesForSerialization = new VariableCollection();
                }

                // Every variable of this snippet is its own, also when a snippet below last marked it
                // HigherLevel; environment and command-line variables come anew at each start.
                foreach(Variable var in toSerialized)
                {
                    if (var.VariableScope != VariableScope.Environment && var.VariableScope != VariableScope.CommandLine && !var.CreatedAtScriptRuntime)
                    {
                        _variablesForSerialization.Add(var);
                    }
                }

                return _variablesForSerialization;
            }
        }

        internal List<ITaskCore> StartTasks
        {
            get
            {
                List<ITaskCore> startCores = new List<ITaskCore>();
                foreach (ITaskCore tc in Tasks)
                {
                    ITaskImplementation impl = tc.TaskImplementation;

                    if (impl is StartTaskImplementation)
                    {
                        startCores.Add(tc);
                    }
                }

                return startCores;
            }
        }

        private static System.Windows.Forms.Timer NotStolenTimer
        {
            get { return _notStolenTimer; }
        }

        public object RunSnippetSyncObject
        {
            get { return _runSnippetSyncObject; }
        }

        #endregion


        #region Methods

        internal void Initialize(Program program)
        {
            Program = program;
            InitializeTasks(program);
        }

        private void InitializeTasks(Program program)
        {
            CheckForCircularReference();
            foreach (ITaskCore task in Tasks)
            {
                TaskCore taskCore = task as TaskCore;
                if (taskCore.ParentSnippet != this)
                {
                    taskCore.ParentSnippet = this;
                }

                UserFunctionTask userFunctionTask = taskCore as UserFunctionTask;
                if (userFunctionTask != null)
                {
                    userFunctionTask.InitializeProgramSnippet(program);
                }

                ContainerTaskCore containerTask = taskCore as ContainerTaskCore;
                if (containerTask != null)
                {
                    containerTask.ChildSnippet.InitializeContainerTasks(program);
                }

                program.EnsureNextTaskIDIsLargeEnough(taskCore.ID);
            }
        }

        internal void Reset()
        {
            try
            {
                if (ParentSnippet == null)
                {
                    Program.PreventAdditionOfUndoItems = true;
                }

                foreach (ITaskCore itaskCore in Tasks)
                {
                    TaskCore taskCore = itaskCore as TaskCore;
                    taskCore.Reset();


                    foreach (IInput input in taskCore.Inputs)
                    {
                        foreach (IConnection conn in input.Connections)
                        {
                            conn.Reset();
                        }
                    }

                    foreach (IOutput output in taskCore.Outputs)
                    {
                        foreach (IConnection conn in output.Connections)
                        {
                            conn.Reset();
                        }
                    }
                }

                List<Variable> varsToRemove = new List<Variable>();
                foreach (Variable variable in VariablesForEditing)
                {
                    variable.Reset();
                    if (variable.CreatedAtScriptRuntime)
                    {
                        varsToRemove.Add(variable);
                    }
                }
                foreach (Variable variable in varsToRemove)
                {
                    RemoveVariable(variable);
                }
            }
            finally
            {
                if (ParentSnippet == null)
                {
                    Program.PreventAdditionOfUndoItems = false;
                }
            }
        }

        internal void Log(TaskCore taskCore, string logText)
        {
            Program.Log(taskCore, logText);
        }


        internal void CheckForCircularReference()
        {
            foreach (ITaskCore itaskCore in Tasks)
            {
                TaskCore taskCore = itaskCore as TaskCore;
                ContainerTaskCore containerCore = taskCore as ContainerTaskCore;
                if (containerCore != null)
                {
                    try
                    {
                        CircularReferenceCounter++;
                        if (CircularReferenceCounter > 100)
                        {
                            throw new CircularReferenceException("This action resulted in a circular reference.  The action will not occur.");
                        }
                        if (containerCore.ChildSnippet != null)
                        {
                            containerCore.ChildSnippet.CheckForCircularReference();
                        }
                    }
                    finally
                    {
                        CircularReferenceCounter--;
                    }
                }
            }
        }

        internal ITaskCore GetTask(int taskID)
        {
            ITaskCore ret = null;
            foreach (ITaskCore itaskCore in Tasks)
            {
                TaskCore taskCore = itaskCore as TaskCore;
                if (taskCore.ID == taskID)
                {
                    ret = taskCore;
                }
                else
                {
                    ContainerTaskCore containerCore = taskCore as ContainerTaskCore;
                    if (containerCore != null)
                    {
                        ret = containerCore.ChildSnippet.GetTask(taskID);
                    }
                }
                if (ret != null)
                {
                    break;
                }
            }
            return ret;
        }

        internal void AddUndoItem(string displayText, object undoObjectInstance, string undoMethodOrPropertyName, object[] undoArguments, object redoObjectInstance, string redoMethodOrPropertyName, object[] redoArguments)
        {
            RedoItem redoItem = new RedoItem(displayText, redoObjectInstance, redoMethodOrPropertyName, redoArguments);
            UndoItem undoItem = new UndoItem(displayText, redoItem, undoObjectInstance, undoMethodOrPropertyName, undoArguments);
            Program.AddUndoItem(undoItem);
        }
        internal void AddUndoItem(string displayText, object undoObjectInstance, string undoMethodOrPropertyName, object[] undoArguments, object[] redoArguments)
        {
            AddUndoItem(displayText, undoObjectInstance, undoMethodOrPropertyName, undoArguments, undoObjectInstance, undoMethodOrPropertyName, redoArguments);
        }
        internal void AddUndoItem(string displayText, object undoObjectInstance, string undoMethodOrPropertyName, object undoArguments, object redoArguments)
        {
            AddUndoItem(displayText, undoObjectInstance, undoMethodOrPropertyName, new object[] { undoArguments }, new object[] { redoArguments });
        }

        private void ValidateVariable(Variable newVariable)
        {
            foreach (Variable variable in Variables)
            {
                if (String.Compare(variable.Name, newVariable.Name, true) == 0)
                {
                    throw new DuplicateVariableException(variable);
                }
            }
            newVariable.ValidateName(newVariable.Name);

            if (ParentSnippet != null)
            {
                ProgramSnippet pss = ParentSnippet as ProgramSnippet;
                pss.ValidateVariable(newVariable);
            }
        }

        internal VariableCollection GetVariables(VariableScopes scopes)
        {
            // The scopes that Variables marks are read under the same lock, before another
            // snippet marks the shared variables again.
            lock (VariablesLock)
            {
                return this.GetVariablesUnlocked(scopes);
            }
        }

        private VariableCollection GetVariablesUnlocked(VariableScopes scopes)
        {
            VariableCollection ret = new VariableCollection();


            VariableCollection allVars = Variables;

            if ((scopes & VariableScopes.Environment) == VariableScopes.Environment)
            {
                foreach (Variable variable in allVars)
                {
                    if (variable.VariableScope == VariableScope.Environment)
                    {
                        ret.Add(variable);
                    }
                }
            }

            if ((scopes & VariableScopes.CommandLine) == VariableScopes.CommandLine)
            {
                foreach (Variable variable in allVars)
                {
                    if (variable.VariableScope == VariableScope.CommandLine)
                    {
                        ret.Add(variable);
                    }
                }
            }

            if ((scopes & VariableScopes.HigherLevel) == VariableScopes.HigherLevel)
            {
                foreach (Variable variable in allVars)
                {
                    if (variable.VariableScope == VariableScope.HigherLevel)
                    {
                        ret.Add(variable);
                    }
                }
            }

            if ((scopes & VariableScopes.Local) == VariableScopes.Local)
            {
                foreach (Variable variable in allVars)
                {
                    if (variable.VariableScope == VariableScope.Local)
                    {
                        ret.Add(variable);
                    }
                }
            }

            return ret;
        }

        internal void AddVariable(Variable variable)
        {
            int index;
            lock (VariablesLock)
            {
                ValidateVariable(variable);
                VariablesForEditing.Add(variable);
                index = VariablesForEditing.Count - 1;
            }
            
            // Add undo items
            string displayText = String.Format("Add Variable '{0}'", variable.Name);
            string undoMethodOrPropertyName = "RemoveVariable";
            object[] undoArguments = new object[] { variable };
            string redoMethodOrPropertyName = "AddVariable";
            object[] redoArguments = new object[] { variable };
            AddUndoItem(displayText, this, undoMethodOrPropertyName, undoArguments, this, redoMethodOrPropertyName, redoArguments);

            if (LocalVariableListChanged != null)
            {
                ListChangedEventArgs lc = new ListChangedEventArgs(ListChangedType.ItemAdded, index);    
                LocalVariableListChanged(this, lc);
            }
        }

        private Variable AddVariable(string name, string dataType, object defaultValue)
        {
            Variable variable = new Variable(name, dataType, VariableScope.Local, defaultValue);
            AddVariable(variable);

            return variable;
        }

        internal object SetVariable(string name, object newValue)
        {
            Variable variable = Variables[name];

            if(variable == null)
            {
                variable = AddVariable(name, newValue.GetType().FullName, newValue);
                variable.CreatedAtScriptRuntime = true;
            }

            object oldValue = variable.Value;
            variable.Value = newValue;

            if (!variable.CreatedAtScriptRuntime)
            {
                // Add undo items
                string displayText = String.Format("Set Variable '{0}' = '{1}'", variable.Name, newValue);
                string undoMethodOrPropertyName = "SetVariable";
                object[] undoArguments = new object[] { variable.Name, oldValue };
                object[] redoArguments = new object[] { variable.Name, newValue };
                AddUndoItem(displayText, this, undoMethodOrPropertyName, undoArguments, redoArguments);
            }

            return oldValue;
        }

        internal void ReplaceVariable(Variable oldVariable, Variable newVariable)
        {
            if (String.Compare(oldVariable.Name, newVariable.Name, true) != 0)
            {
                ValidateVariable(newVariable);
            }
            bool isRemoved = VariablesForEditing.Remove(oldVariable);
            if (isRemoved)
            {
                VariablesForEditing.Add(newVariable);

                // Add undo items
                string displayText = String.Format("Set Variable {{{0}, {1}}} to {{{2}, {3}}}", oldVariable.Name, oldVariable.Value, newVariable.Name, newVariable.Value);
                string undoMethodOrPropertyName = "ReplaceVariable";
                object[] undoArguments = new object[] { newVariable, oldVariable };
                object[] redoArguments = new object[] { oldVariable, newVariable };
                AddUndoItem(displayText, this, undoMethodOrPropertyName, undoArguments, redoArguments);
            }
            if (!isRemoved && ParentSnippet != null)
            {
                ProgramSnippet pss = ParentSnippet as ProgramSnippet;
                pss.ReplaceVariable(oldVariable, newVariable);
            }
            else if (!isRemoved)
            {
                throw new InvalidOperationException("Variable '" + oldVariable.ToString() + "' could not be removed from any ProgramSnippet.");
            }

            if (LocalVariableListChanged != null)
            {                
                ListChangedEventArgs lc = new ListChangedEventArgs(ListChangedType.ItemChanged, -1);
                LocalVariableListChanged(this, lc);
            }
        }

        internal void RemoveVariable(Variable variable)
        {
            bool isRemoved = VariablesForEditing.Remove(variable);
            if (!isRemoved && ParentSnippet != null)
            {
                // The snippet that holds the variable records the undo step and tells its list.
                ParentSnippet.RemoveVariable(variable);
                return;
            }
            else if (!isRemoved)
            {
                throw new InvalidOperationException("Variable '" + variable.ToString() + "' could not be removed from any ProgramSnippet.");
            }
            // Add undo items
            string displayText = String.Format("Remove Variable '{0}'", variable.Name);
            string undoMethodOrPropertyName = "AddVariable";
            object[] undoArguments = new object[] { variable };
            string redoMethodOrPropertyName = "RemoveVariable";
            object[] redoArguments = new object[] { variable };
            AddUndoItem(displayText, this, undoMethodOrPropertyName, undoArguments, this, redoMethodOrPropertyName, redoArguments);

            if (LocalVariableListChanged != null)
            {
                ListChangedEventArgs lc = new ListChangedEventArgs(ListChangedType.ItemDeleted, -1);
                LocalVariableListChanged(this, lc);
            }
        }

        internal void RemoveVariable(string name)
        {
            Variable variable = Variables[name];
            if (variable == null)
            {
                throw new InvalidOperationException("Variable '" + name + "' could not be removed from any ProgramSnippet.");
            }
            else
            {
                RemoveVariable(variable);
            }
        }

        private static void NotStolenTimer_Tick(object sender, EventArgs e)
        {
            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetEntryAssembly();
            bool killIt = true;

            if (assembly.FullName.Length > "ScriptStudio".Length && assembly.FullName.Substring(0, "ScriptStudio".Length) == "ScriptStudio")
            {
                killIt = false;
            }

            if (killIt)
            {
                Process.GetCurrentProcess().Kill();
            }
        }

        #endregion


        #region Event Handlers

        void Tasks_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                UserFunctionTask userFunctionTask = Tasks[e.NewIndex] as UserFunctionTask;
                if (userFunctionTask != null)
                {
                    userFunctionTask.InitializeProgramSnippet(Program);
                }

                Tasks[e.NewIndex].ParentSnippet = this;
            }

            if (TaskListChanged != null)
            {
                TaskListChanged(sender, e);
            }
        }

        #endregion


        #region ISerializable Implementation

        protected ProgramSnippet(SerializationInfo info, StreamingContext context)
        {
            CommonConstructor();
            String programSnippetVersion = info.GetString("ProgramSnippetVersion");
            switch (programSnippetVersion)
            {
                case "1":
                    Tasks = info.GetValue("Tasks", typeof(TaskCollection)) as TaskCollection;
                    Location = (Point)info.GetValue("Location", typeof(Point));
                    ZoomFactor = info.GetSingle("ZoomFactor");
                    Program = (Program)info.GetValue("Program", typeof(Program));
                    ParentSnippet = (ProgramSnippet)info.GetValue("ParentSnippet", typeof(ProgramSnippet));
                    VariablesForEditing = (VariableCollection)info.GetValue("Variables", typeof(VariableCollection));
                    break;
                default:
                    throw new SerializationException("Version not recognized");
            }
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            ProgramSerialization.HandleStandardSerializationSteps(info, context);
            info.AddValue("ProgramSnippetVersion", _version);
            info.AddValue("Tasks", Tasks); 
            info.AddValue("Location", Location); 
            info.AddValue("ZoomFactor", ZoomFactor); 
            info.AddValue("Program", Program); 
            info.AddValue("ParentSnippet", ParentSnippet);
            info.AddValue("Variables", VariablesForSerialization);
        }

        #endregion


        #region IProgramSnippet Members

        TaskCollection IProgramSnippet.Tasks
        {
            get { return Tasks; }
        }

        object IProgramSnippet.SetVariable(string name, object newValue)
        {
            return SetVariable(name, newValue);
        }

        void IProgramSnippet.RemoveVariable(Variable variable)
        {
            RemoveVariable(variable);
        }

        VariableCollection IProgramSnippet.GetVariables(VariableScopes scopes)
        {
            return GetVariables(scopes);
        }

        private Variable GetVariable(string name)
        {
            return GetVariables(VariableScopes.All)[name];
        }

        void IProgramSnippet.Log(ITaskCore taskCore, string logText)
        {
            Log((TaskCore)taskCore, logText);
        }

        void IProgramSnippet.Reset()
        {
            Reset();
        }

        void IProgramSnippet.InitializeContainerTasks(Program program)
        {
            InitializeTasks(program);
        }

        bool IProgramSnippet.HasErrors
        {
            get { return HasErrors; }
        }

        bool IProgramSnippet.HasErrorsWithNotifyParent
        {
            get { return HasErrorsWithNotifyParent; }
        }

        void IProgramSnippet.AddUndoItem(string displayText, object undoObjectInstance, string undoMethodOrPropertyName, object[] undoArguments, object redoObjectInstance, string redoMethodOrPropertyName, object[] redoArguments)
        {
            AddUndoItem(displayText, undoObjectInstance, undoMethodOrPropertyName, undoArguments, redoObjectInstance, redoMethodOrPropertyName, redoArguments);
	    }

        void IProgramSnippet.AddUndoItem(string displayText, object undoObjectInstance, string undoMethodOrPropertyName, object[] undoArguments, object[] redoArguments)
        {
            AddUndoItem(displayText, undoObjectInstance, undoMethodOrPropertyName, undoArguments, redoArguments);
        }

        void IProgramSnippet.AddUndoItem(string displayText, object undoObjectInstance, string undoMethodOrPropertyName, object undoArgument, object redoArgument)
        {
            AddUndoItem(displayText, undoObjectInstance, undoMethodOrPropertyName, undoArgument, redoArgument);
        }

        Variable IProgramSnippet.GetVariable(string name)
        {
            return GetVariable(name);
        }

        List<ITaskCore> IProgramSnippet.StartTasks
        {
            get { return StartTasks; }
        }

        void IProgramSnippet.CheckForCircularReference()
        {
            CheckForCircularReference();
        }

        ITaskCore IProgramSnippet.GetTask(int taskID)
        {
            return GetTask(taskID);
        }
        #endregion
    }
}
