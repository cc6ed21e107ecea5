/*
 * Program-flow task that evaluates a string expression and routes execution through the output
 * socket of each case equal to the result, or through a default socket when none matches. Output
 * sockets are kept in step with the Cases list. Cases_ListChanged adds or removes sockets as cases
 * change, giving one socket per case, then the default socket, then an error socket when
 * TaskCore.CreateErrorOutputSocket is set. RefreshView writes that layout into the tool tip. Run
 * does nothing; routing happens when NextConnections is read.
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
    public class SwitchTask : ITaskImplementation, ISerializable, IScriptFlow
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
            get { return "Switch"; }
        }

        
        [Browsable(false)]
        public string TreePath
        {
            get { return "Program Flow"; }
        }




        /// <summary>
        /// Editing this list raises ListChanged, which Cases_ListChanged uses to resize the output
        /// sockets. The private setter swaps in a whole list without raising that event.
        /// </summary>
        BindingList<string> _cases = new BindingList<string>();
        [Description("The list of cases on which to switch.  An output will be created for each case listed here, plus one additional one for default.  The top-most case is the output on the left, the second case is the second output from the left, etc.  The default output is the one on the right.  Note that if the 'Create Error Output Socket' property is true, then the default output is the second to the right, and the right-most output is the error output.")]
        [Category("Behavior")]
        public BindingList<string> Cases
        {
            get { return _cases; }
            private set { _cases = value; }
        }


        private string _switchExpression = "";


        [DisplayName("Switch Expression")]
        [Description("Enter an expression here that will be evaluated at runtime.  Once evaluated, the program flow will proceed out of the connection that contains the same value as the evaluated expression.  If more than one connection contains that value, threads will be spawned and flow will proceed out of connections with that value.")]
        [Editor(typeof(Core.Design.PropertyEditors.ExpressionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Behavior")]
        [ExpressionOverrideAllowed(false)]
        [ExpressionEditorResultType(typeof(string))]
        public string SwitchExpression
        {
            get { return _switchExpression; }
            set
            {
                // Records the change for undo through TaskCore, so TaskCore must be set before
                // this is written.
                TaskCore.AddUndoPropertyChangedItem("SwitchExpression", this, _switchExpression, value);
                _switchExpression = value;
            }
        }



        public SwitchTask()
        {
            CommonConstructor();
        }


        private void CommonConstructor()
        {
            // Subscribes to whichever list Cases holds at the moment of the call.
            Cases.ListChanged += Cases_ListChanged;
        }


        protected SwitchTask(SerializationInfo info, StreamingContext context)
        {
            string _version = info.GetString("SwitchTaskVersion");
            switch (_version)
            {
                case "1":
                    TaskCore = (ITaskCore)info.GetValue("TaskCore", typeof(ITaskCore));
                    Cases = (BindingList<string>)info.GetValue("Cases", typeof(BindingList<string>));
                    // Set on the field: loading records no undo item.
                    _switchExpression = info.GetString("SwitchExpression");
                    break;
                default:
                    throw new SerializationException("Version not recognized");
            }
            // Called after Cases is replaced, so the handler attaches to the loaded list rather
            // than to the empty one from the field initializer.
            CommonConstructor();
        }


        #region ISerializable Members

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("SwitchTaskVersion", _version);
            info.AddValue("TaskCore", TaskCore);
            info.AddValue("Cases", Cases);
            info.AddValue("SwitchExpression", SwitchExpression);
        }

        #endregion


        public void Run()
        {
        }


        public void Initialize(ITaskCore taskCore)
        {
            TaskCore = taskCore;
            // Condition, StopOnError and Disable go into HiddenProperties for this task, as they
            // do in IfThenElseTask.
            TaskCore.HiddenProperties.Add("Condition");
            TaskCore.HiddenProperties.Add("StopOnError");
            TaskCore.HiddenProperties.Add("Disable");
        }


        public void Reset()
        {
            // Reset only rebuilds the tool tip, which picks up the current CreateErrorOutputSocket
            // value.
            RefreshView();
        }


        /// <summary>
        /// Numbers outputs from 1 in socket order. For example, cases "A" and "B" with an error
        /// socket give: Output #1 = "A", Output #2 = "B", Output #3 = Default, Output #4 = Error
        /// Occurred.
        /// </summary>
        private void RefreshView()
        {
            string toolTip = "";
            
            int i = 1;
            foreach (string option in Cases)
            {
                toolTip += string.Format("Output #{0} = \"{1}\", ", i, option);
                i++;
            }
            toolTip += string.Format("Output #{0} = {1}", i, "Default");
            // Moves past the default output so the error output gets the next number.
            i++;

            if (TaskCore.CreateErrorOutputSocket)
            {
                toolTip += string.Format(", Output #{0} = {1}", i, "Error Occurred");
            }

            TaskCore.SetToolTip(toolTip, "Output Behavior", ToolTipIcon.Info);
        }


        private void Cases_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                // Example: with an error socket and 1 case there are 3 sockets. Adding a second
                // case gives 2 + 1 - 3 = 0, plus 1 for the error socket, so one output is added.
                int difference = Cases.Count + 1 - TaskCore.Outputs.Count;
                if (TaskCore.CreateErrorOutputSocket)
                {
                    difference++;
                }
                if (difference > 0)
                {
                    for (int i = 0; i < difference; i++)
                    {
                        TaskCore.AddNewOutput();
                    }
                    TaskCore.Invalidate();
                }
            }
            else if (e.ListChangedType == ListChangedType.ItemDeleted)
            {
                // Example: with an error socket, deleting one of 3 cases from 5 sockets gives 5 -
                // (2 + 1) = 2, less 1 for the error socket, so one socket goes.
                int extraSockets = TaskCore.Outputs.Count - (Cases.Count + 1);
                if (TaskCore.CreateErrorOutputSocket)
                {
                    extraSockets--;
                }
                if (extraSockets > 0)
                {
                    for (int i = 0; i < extraSockets; i++)
                    {
                        // Removes the socket at the deleted case's index, so the later cases keep
                        // their own sockets as they shift down. If more than one socket is extra,
                        // each further one is also taken from that same index.
                        TaskCore.Outputs.Remove(TaskCore.Outputs[e.OldIndex]);
                    }
                    TaskCore.Invalidate();
                }
            }
            else if (e.ListChangedType == ListChangedType.Reset)
            {
                // Every socket is cleared; one output is added back only when the list is empty.
                TaskCore.Outputs.Clear();
                if (Cases.Count == 0)
                {
                    TaskCore.AddNewOutput();
                }
                TaskCore.Invalidate();
            }
            RefreshView();
        }







        [Browsable(false)]
        public List<IConnection> NextConnections
        {
            get
            {
                // A null or empty expression throws even when an error socket exists.
                if (string.IsNullOrEmpty(SwitchExpression)) { throw new InvalidOperationException("You must supply a value in the 'Switch Expression' property for this task to run properly."); }
                List<IConnection> nextConnections = new List<IConnection>();

                int outputCount = Cases.Count + 1;
                outputCount = (TaskCore.CreateErrorOutputSocket ? outputCount + 1 : outputCount);

                try
                {
                    // Only ExpressionCompileException is caught below; other failures from
                    // evaluation reach the caller.
                    string eval = (string)TaskCore.EvaluateExpression<string>(SwitchExpression);
                    bool found = false;

                    for (int i = 0; i < Cases.Count; i++)
                    {
                        // String == is ordinal and case-sensitive. The loop does not stop at the
                        // first match, so every case equal to the result adds its connections, and
                        // duplicate cases all fire.
                        if (Cases[i] == eval)
                        {
                            foreach (IConnection connection in TaskCore.Outputs[i].Connections)
                            {
                                nextConnections.Add(connection);
                            }
                            found = true;
                        }
                    }
                    if (!found)
                    {
                        // The default socket is the last one, or the one before it when the last
                        // is the error socket. For example, 2 cases with an error socket give 4
                        // sockets and default index 2.
                        int defaultOutputIndex = TaskCore.Outputs.Count - 1;
                        defaultOutputIndex -= (TaskCore.CreateErrorOutputSocket ? 1 : 0);
                        foreach (IConnection connection in TaskCore.Outputs[defaultOutputIndex].Connections)
                        {
                            nextConnections.Add(connection);
                        }
                    }
                }
                catch (ExpressionCompileException expressionCompileException)
                {
                    if (TaskCore.CreateErrorOutputSocket)
                    {
                        // The error socket is taken to be the last output.
                        foreach (IConnection connection in TaskCore.Outputs[TaskCore.Outputs.Count - 1].Connections)
                        {
                            nextConnections.Add(connection);
                        }
                        TaskCore.Exception = expressionCompileException;
                        TaskCore.RunResult = Core.RunResult.Failed;
                    }
                    else
                    {
                        throw;
                    }
                }

                return nextConnections;
            }
        }
    }
}
