/*
 * Acts as the start task of a script's program flow. Initialize binds it to a task core, clears
 * that core's inputs and hides two properties. NextConnections stops the flow with an empty list
 * when the task is disabled or its condition is false; otherwise it hands back the task core's own
 * next connections. Run and Reset do nothing. Serialization stores a version string and the task
 * core, and the deserializing constructor rejects any other version.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Security.Permissions;
using ElbeRix.ScriptStudio.Core.Data;
using ElbeRix.ScriptStudio.Core.Exceptions;
using ElbeRix.ScriptStudio.Core.Serialization;
using ElbeRix.ScriptStudio.Core.Connections;
using CoreExpressions = ElbeRix.ScriptStudio.Core.Expressions;

namespace ElbeRix.ScriptStudio.Core.Tasks
{
    [Serializable]
    internal class StartTaskImplementation : ITaskImplementation, ISerializable, IScriptFlow
    {
        #region CONSTANTS
        private const string _version = "1";
        #endregion

        #region FIELDS
        ITaskCore _taskCore;
        #endregion

        #region SETTERS AND GETTERS
        internal ITaskCore TaskCore
        {
            get
            {
                return this._taskCore;
            }
            set
            {
                this._taskCore = value;
            }
        }
        #endregion

        #region CONSTRUCTORS
        public StartTaskImplementation()
            : base()
        {
            this.CommonConstructor();
        }

        private void CommonConstructor()
        {
        }
        #endregion

        #region METHODS

        public void Initialize(ITaskCore taskCore)
        {
            // Must be assigned first, because the following lines work through TaskCore.
            this.TaskCore = taskCore;

            // Inputs are emptied, so the start task keeps no input entries.
            this.TaskCore.Inputs.Clear();
            this.TaskCore.HiddenProperties.Add("Input Connections Behavior");
            this.TaskCore.HiddenProperties.Add("Create Error Output Socket");
        }

        public void Run()
        {
        }

        [Browsable(false)]
        public string TaskTypeName
        {
            get { return "Start"; }
        }

        [Browsable(false)]
        public string TreePath
        {
            get { return "Program Flow"; }
        }

        public void Reset()
        {
        }

        [Browsable(false)]
        public List<IConnection> NextConnections
        {
            get
            {
                // Requires the concrete TaskCore class, which exposes Disable and ParentSnippet
                // used below.
                TaskCore tc = this.TaskCore as TaskCore;
                // Null means no decision yet; a branch below replaces it with an empty list to
                // stop the flow.
                List<IConnection> returnList = null;

                if (tc.Disable)
                {
                    returnList = new List<IConnection>();
                }
                else if (!(string.IsNullOrEmpty(this.TaskCore.Condition)))
                {
                    // The condition is evaluated as a bool over the variables of every scope of
                    // the parent snippet; for example, a result of true leaves returnList null, so
                    // control falls through to the delegation.
                    var conditionResult = CoreExpressions.ExpressionUtility.EvaluateExpression<bool>(tc.Condition, tc.ParentSnippet.GetVariables(VariableScopes.All));
                    if (!conditionResult)
                    {
                        returnList = new List<IConnection>();
                    }
                }

                if (returnList == null)
                {
                    // Reached when the task is enabled and its condition is either empty or true.
                    var sf = this.TaskCore as IScriptFlow;
                    returnList = sf.NextConnections;
                }

                return returnList;
            }
        }

        protected StartTaskImplementation(SerializationInfo info, StreamingContext context)
            : base()
        {
            this.CommonConstructor();

            // The key must match the one written in GetObjectData; only version "1" is accepted.
            string version = info.GetString("IfThenElseTaskVersion");
            switch (version)
            {
                case _version:
                    {
                        this.TaskCore = (ITaskCore)info.GetValue("TaskCore", typeof(ITaskCore));
                        break;
                    }
                default:
                    {
                        throw new SerializationException("Version not recognized");
                    }
            }
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The shared serialization steps run before this class adds its own values.
            ProgramSerialization.HandleStandardSerializationSteps(info, context);

            info.AddValue("IfThenElseTaskVersion", _version);
            info.AddValue("TaskCore", this.TaskCore);
        }

        #endregion
    }
}
