/*
 * A container task that repeats its child snippet while a boolean expression holds.
 * RunChildSnippet drives the loop: it evaluates ConditionExpression through TaskCore, runs
 * TaskCore.ChildSnippet once for each true result, and re-evaluates after each pass. Initialize
 * must supply a container core before ConditionExpression is set, because the setter records an
 * undo step through TaskCore.
 */
namespace ElbeRix.ScriptStudio.GenericTasks
{
    using System;
    using System.Text;
    using ElbeRix.ScriptStudio.Core.Tasks;
    using ElbeRix.ScriptStudio.Core.Runtime;
    using ElbeRix.ScriptStudio.Core.Exceptions;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using System.ComponentModel;
    using ElbeRix.ScriptStudio.Core.Expressions;


    [Serializable]
    public class WhileTask : IContainerTaskImplementation, ITaskImplementation, ISerializable, IChildrenScriptFlow
    {
        /// <summary>
        /// Stored under the key TemplateContainerTaskVersion; any other stored value is rejected on
        /// load.
        /// </summary>
        private const string _version = "1";

        #region Private fields

        IContainerTaskCore _taskCore;
        string _conditionExpression;

        #endregion
        #region TaskFramework public properties

        internal IContainerTaskCore TaskCore
        {
            get { return _taskCore; }
            set { _taskCore = value; }
        }

        [Browsable(false)]
        public string TaskTypeName
        {
            get { return "While"; }
        }

        [Browsable(false)]
        public string TreePath
        {
            get { return "Program Flow"; }
        }

        [Description("An expression that, while true, will cause the loop to keep looping.  For example, 'i<5'.")]
        [DisplayName("Condition Expression")]
        [ExpressionOverrideAllowed(false)]
        [Category("Behavior")]
        [Editor("ElbeRix.ScriptStudio.Core.Design.PropertyEditors.ExpressionEditor,ElbeRix.ScriptStudio.Core", typeof(System.Drawing.Design.UITypeEditor))]
        [ExpressionEditorResultType(typeof(bool))]
        public string ConditionExpression
        {
            get { return _conditionExpression; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("ConditionExpression", this, _conditionExpression, value);
                _conditionExpression = value;
            }
        }

        #endregion
        #region Constructors

        public WhileTask()
        {
            CommonConstructor();
        }
        private void CommonConstructor()
        {
        }

        #endregion
        #region Serialization
        protected WhileTask(SerializationInfo info, StreamingContext context)
        {
            // this constructor uses properties; call Common Constructor first
            CommonConstructor();

            // This key name must stay identical to the one GetObjectData writes.
            string infoVersion = info.GetString("TemplateContainerTaskVersion");

            if (infoVersion != null && infoVersion == _version)
            {
                // Restored before ConditionExpression because that setter dereferences TaskCore. A
                // stored core that is not an IContainerTaskCore fails the cast.
                TaskCore = (IContainerTaskCore)info.GetValue("TaskCore", typeof(ITaskCore));

                ConditionExpression = info.GetString("ConditionExpression");
            }
            else
            {
                throw new SerializationException("Version not recognized");
            }
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("TemplateContainerTaskVersion", _version);

            info.AddValue("TaskCore", TaskCore);
            info.AddValue("ConditionExpression", ConditionExpression);
        }
        #endregion
        #region ITaskImplementation Members
        public void Run()
        {
            // runs through IChildrenScriptFlow (RunChildSnippet method)
        }

        public void Initialize(ITaskCore taskCore)
        {
            // Throws an InvalidCastException if the core is not an IContainerTaskCore;
            // RunChildSnippet needs ChildSnippet from it.
            TaskCore = (IContainerTaskCore)taskCore;

            TaskCore.HiddenProperties.Add("Condition");
        }

        public void Reset()
        {
        }

        #endregion
        #region IChildrenScriptFlow Members

        public void RunChildSnippet(IProgramEngine engine, string parentTaskPath)
        {
            // A null or empty condition stops the task before the child runs even once.
            if (String.IsNullOrEmpty(this.ConditionExpression))
                throw new InvalidOperationException("You must supply a value in the 'Condition Expression' property for this task to run properly.");

            // If the condition is false on entry, the child snippet never runs.
            bool conditionIsTrue = TaskCore.EvaluateExpression<Boolean>(this.ConditionExpression);

            // Example: with 'i<3', i starting at 0 and the child adding 1 to i, the condition is
            // evaluated four times and the child runs three times. A condition that stays true
            // never ends the loop.
            while (conditionIsTrue)
            {
                // Each pass runs the whole child snippet under the same parent path before the
                // condition is read again.
                engine.RunSnippet(TaskCore.ChildSnippet, parentTaskPath, false);

                conditionIsTrue = TaskCore.EvaluateExpression<Boolean>(this.ConditionExpression);
            }
        }

        #endregion
    }
}
