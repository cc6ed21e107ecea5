/*
 * Program-flow task that evaluates a boolean expression and routes execution through its first
 * output when true and its second output when false. Run does nothing; the branch is chosen when
 * NextConnections is read, which also sets TaskCore.RunResult. If the expression fails to compile
 * and TaskCore.CreateErrorOutputSocket is set, flow goes through a third, error output instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ElbeRix.ScriptStudio.Core.Tasks;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.Serialization;
using ElbeRix.ScriptStudio.Core.Connections;
using Flee.PublicTypes;

namespace ElbeRix.ScriptStudio.GenericTasks
{
    [Serializable]
    public class IfThenElseTask : ITaskImplementation, ISerializable, IScriptFlow
    {
        private const string _version = "1";


        private ITaskCore _taskCore;

        internal ITaskCore TaskCore
        {
            get { return _taskCore; }
            set { _taskCore = value; }
        }

        
        /// <summary>
        /// Browsable(false) keeps this fixed name out of a PropertyGrid.
        /// </summary>
        [Browsable(false)]
        public string TaskTypeName
        {
            get { return "If Then Else"; }
        }

        
        [Browsable(false)]
        public string TreePath
        {
            get { return "Program Flow"; }
        }





        private string _ifCondition = "";


        [Editor(typeof(Core.Design.PropertyEditors.ExpressionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("If Condition")]
        [Description("Enter an expression here that will be evaluated at runtime.  If the condition evaluates to true, the program flow will proceed out of the left connection.  If false, flow will proceed out of the right connection.")]
        [Category("Behavior")]
        [ExpressionOverrideAllowed(false)]
        [ExpressionEditorResultType(typeof(bool))]
        public string IfCondition
        {
            get { return _ifCondition; }
            set 
            {
                // Records the old and new value with TaskCore for undo before assigning. TaskCore
                // must therefore be set, by Initialize or deserialization, before this property is
                // written.
                TaskCore.AddUndoPropertyChangedItem("IfCondition", this, _ifCondition, value);
                _ifCondition = value;
            }
        }





        public IfThenElseTask()
        {
            CommonConstructor();
        }


        private void CommonConstructor()
        {
        }


        protected IfThenElseTask(SerializationInfo info, StreamingContext context)
        {
            CommonConstructor();
            // This local shadows the constant and holds the version read from the stream.
            string _version = info.GetString("IfThenElseTaskVersion");
            switch (_version)
            {
                case "1":
                    // TaskCore is restored before IfCondition because the IfCondition setter calls
                    // TaskCore. As a result, loading also records an undo item for the condition.
                    TaskCore = (ITaskCore)info.GetValue("TaskCore", typeof(ITaskCore));
                    IfCondition = info.GetString("IfCondition");
                    break;
                default:
                    throw new SerializationException("Version not recognized");
            }
        }


        #region ISerializable Members

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("IfThenElseTaskVersion", _version);
            info.AddValue("TaskCore", TaskCore);
            info.AddValue("IfCondition", IfCondition);
        }

        #endregion


        /// <summary>
        /// Evaluation happens in NextConnections, so there is nothing to do here.
        /// </summary>
        public void Run()
        {
        }


        public void Initialize(ITaskCore taskCore)
        {
            TaskCore = taskCore;
            // NextConnections reads Outputs[0] for true and Outputs[1] for false; this call adds
            // an output socket toward that layout.
            TaskCore.AddNewOutput();
            TaskCore.HiddenProperties.Add("Condition");
            TaskCore.HiddenProperties.Add("StopOnError");
            TaskCore.HiddenProperties.Add("Disable");
        }


        public void Reset()
        {
        }




        [Browsable(false)]
        public List<IConnection> NextConnections
        {
            get
            {
                // A null or empty condition throws before any evaluation, whatever
                // CreateErrorOutputSocket is set to.
                if (string.IsNullOrEmpty(IfCondition)) { throw new InvalidOperationException("You must supply a value in the 'If Condition' property for this task to run properly."); }
                List<IConnection> nextConnections = new List<IConnection>();
                try
                {
                    // Only ExpressionCompileException is caught below; any other exception from
                    // evaluation reaches the caller.
                    bool eval = (bool)TaskCore.EvaluateExpression<bool>(IfCondition);
                    if (eval)
                    {
                        TaskCore.RunResult = Core.RunResult.SucceededTrue;
                        foreach (IConnection connection in TaskCore.Outputs[0].Connections)
                        {
                            nextConnections.Add(connection);
                        }
                    }
                    else
                    {
                        TaskCore.RunResult = Core.RunResult.SucceededFalse;
                        foreach (IConnection connection in TaskCore.Outputs[1].Connections)
                        {
                            nextConnections.Add(connection);
                        }
                    }
                }
                catch (ExpressionCompileException expressionCompileException)
                {
                    if (TaskCore.CreateErrorOutputSocket)
                    {
                        // The error socket is expected at index 2, after the true and false
                        // outputs. Any other count throws, with the compile error as the inner
                        // exception.
                        if (TaskCore.Outputs.Count != 3) { throw new InvalidOperationException(string.Format("Bug in Script Studio:  Expecting 3 output sockets but found {0}.", TaskCore.Outputs.Count), expressionCompileException); }
                        foreach (IConnection connection in TaskCore.Outputs[2].Connections)
                        {
                            nextConnections.Add(connection);
                        }
                        TaskCore.Exception = expressionCompileException;
                        TaskCore.RunResult = Core.RunResult.Failed;
                    }
                    else
                    {
                        // Without an error socket, the compile error is rethrown with its stack
                        // trace intact.
                        throw;
                    }
                }

                return nextConnections;
            }
        }
    }
}
