/*
 * Assigns values to script variables. Each VariableInfo in the Variables list pairs a variable
 * name with an expression, and Run processes the entries in list order. For each entry, Run first
 * evaluates the expression against every variable visible to TaskCore and stores the result. If
 * evaluation throws a VariableException or an ExpressionCompileException, Run instead converts the
 * raw expression text to the target variable's data type and stores that. Initialize must supply
 * TaskCore before Run is called, and the list and TaskCore are saved through ISerializable under a
 * version tag.
 */
namespace ElbeRix.ScriptStudio.GenericTasks
{
    using System;
    using System.Text;
    using ElbeRix.ScriptStudio.Core.Tasks;
    using System.ComponentModel;
    using ElbeRix.ScriptStudio.Core.Exceptions;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using ElbeRix.ScriptStudio.Core.Expressions;
    using Flee.PublicTypes;
    using VariableCollection = ElbeRix.ScriptStudio.Core.Expressions.VariableCollection;
    using ElbeRix.ScriptStudio.Core;


    [Serializable]
    public class VariableTask : ITaskImplementation, ISerializable
    {
        /// <summary>
        /// Version tag checked by the deserializing constructor; any other stored value throws a
        /// SerializationException.
        /// </summary>
        private const string _version = "1";
        ITaskCore _taskCore;
        internal ITaskCore TaskCore
        {
            get { return _taskCore; }
            set { _taskCore = value; }
        }

        #region TaskFramework properties

        [Browsable(false)]
        public string TaskTypeName
        {
            get { return "Variables"; }
        }
        [Browsable(false)]
        public string TreePath
        {
            get { return "Variables"; }
        }

        /// <summary>
        /// Only the getter is public, so callers edit the list in place rather than replacing it,
        /// which keeps the ListChanged handler attached.
        /// </summary>
        [ExpressionOverrideAllowed(false)]
        [Category("Behavior")]
        [Description("The list of variables that will be altered, each with an expressions that will be evaluated to set the variable at runtime.")]
        public BindingList<VariableInfo> Variables
        {
            get { return _variables; }
            private set { _variables = value; }
        }
        /// <summary>
        /// The field initializer creates this list even during deserialization, where the
        /// constructor then replaces it with the stored list.
        /// </summary>
        BindingList<VariableInfo> _variables = new BindingList<VariableInfo>();

        [Browsable(false)]
        private BindingList<VariableInfo> PreviousVariablesForUndo
        {
            get { return _previousVariablesForUndo; }
            set { _previousVariablesForUndo = value; }
        }
        BindingList<VariableInfo> _previousVariablesForUndo = new BindingList<VariableInfo>();

        #endregion
        #region Constructors

        public VariableTask()
        {
            CommonConstructor();
        }
        private void CommonConstructor()
        {
            // Subscribes to whichever list Variables holds at the moment of the call.
            this.Variables.ListChanged += new ListChangedEventHandler(Variables_ListChanged);
        }

        #endregion
        #region Public methods

        #endregion
        #region Private methods

        private void Variables_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.Reset)
            {
            }
            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
            }
        }

        private void AddVariableForUndo(VariableInfo variable)
        {
            this.Variables.Add(variable);
        }
        private void RemoveVariableForUndo(int index)
        {
            this.Variables.RemoveAt(index);
        }
        #endregion
        #region Serialization
        protected VariableTask(SerializationInfo info, StreamingContext context)
        {
            string taskVersion = info.GetString("VariableTaskVersion");

            if (taskVersion != null && taskVersion == _version)
            {
                this.TaskCore = (ITaskCore)info.GetValue("TaskCore", typeof(ITaskCore));
                this.Variables = (BindingList<VariableInfo>)info.GetValue("Variables", typeof(BindingList<VariableInfo>));
            }
            else
            {
                throw new SerializationException("Version not recognized");
            }

            // Called after Variables is replaced, so the handler attaches to the deserialized list
            // and not to the discarded initializer list.
            CommonConstructor();
        }
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("VariableTaskVersion", _version);
            info.AddValue("TaskCore", this.TaskCore);
            info.AddValue("Variables", this.Variables);
        }
        #endregion
        #region ITaskImplementation Members
        public void Run()
        {
            // Fetched once before the loop and shared by every entry's evaluation and type lookup.
            VariableCollection variables = TaskCore.GetVariables(VariableScopes.All);

            object evaluatorResult;
            bool batchEvaluatedCorrectly;
            Variable variable;
            foreach (VariableInfo variableInfo in this.Variables)
            {
                // Both are reset for each entry so that an earlier entry's result cannot leak into
                // the fallback path.
                evaluatorResult = null;
                batchEvaluatedCorrectly = false;

                // first try to evaluate the expression against the collected variables;
                // if that fails, the expression is treated as a literal value below
                try
                {
                    // Example: the expression 'i + 1' with variable i equal to 4 evaluates to 5,
                    // which is stored, and the fallback is skipped.
                    evaluatorResult = ExpressionUtility.EvaluateExpression<object>(variableInfo.Expression, variables);

                    TaskCore.SetVariable(variableInfo.VariableName, evaluatorResult);
                    batchEvaluatedCorrectly = true;
                }
                catch (VariableException)
                {
                    // one of the variables in the expression was undefined
                }
                catch (ExpressionCompileException)
                {
                    // if flee couldn't make sense of the expression, we'll try again below (assuming it's a string)
                }

                // if couldn't evaluate the expression, try to convert it as a literal string
                if (!batchEvaluatedCorrectly)
                {
                    // Looks the target up by name in the collection fetched above to learn its
                    // data type.
                    variable = variables[variableInfo.VariableName];

                    // Example: text that fails to compile and targets a string variable is
                    // converted to that same text. A failed conversion throws out of Run.
                    if (variable != null)
                        evaluatorResult = Convert.ChangeType(variableInfo.Expression, variable.DataTypeAsIntegralType);

                    // Also reached with null when the named variable was not found, so an unknown
                    // variable name ends here with an InvalidOperationException.
                    if (evaluatorResult == null)
                        throw new InvalidOperationException(
                            String.Format("The expression '{0}' evaluated to null.  Null values are not valid.",
                            variableInfo.Expression));

                    // set the specified variable, overwriting the original variable with the new value
                    TaskCore.SetVariable(variableInfo.VariableName, evaluatorResult);
                }
            }

        }

        /// <summary>
        /// Only stores the core. Run depends on it, so calling Run before this throws a
        /// NullReferenceException.
        /// </summary>
        public void Initialize(ITaskCore taskCore)
        {
            this.TaskCore = taskCore;
        }

        public void Reset()
        {
        }
        #endregion
    }
}
