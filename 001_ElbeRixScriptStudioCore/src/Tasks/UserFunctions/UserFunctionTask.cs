using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using ElbeRix.ScriptStudio.Core.Data;
using ElbeRix.ScriptStudio.Core.Serialization;

namespace ElbeRix.ScriptStudio.Core.Tasks.UserFunctions
{
    /// <summary>
    /// A call of a user function: a container whose nested snippet is the function itself. The
    /// function is stored with the program, so only its ID is saved with the call.
    /// </summary>
    [Serializable]
    internal class UserFunctionTask : ContainerTaskCore
    {
        private const string _version = "1";

        private int _userFunctionID;

        internal UserFunctionTask(UserFunctionTaskImplementation taskImplementation, ProgramSnippet parentSnippet, UserFunction userFunction)
            : base(taskImplementation, parentSnippet)
        {
            this.ChildSnippet = userFunction;
            _userFunctionID = userFunction.UserFunctionID;
        }

        protected override bool ShouldSerializeChildSnippet
        {
            get { return false; }
        }

        /// <summary>
        /// Points the call at the program's function with the saved ID.
        /// </summary>
        internal void InitializeProgramSnippet(Program program)
        {
            foreach (UserFunction function in program.UserFunctions)
            {
                if (function.UserFunctionID == _userFunctionID)
                {
                    this.ChildSnippet = function;
                    break;
                }
            }
        }

        protected UserFunctionTask(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            string version = info.GetString("UserFunctionTaskVersion");
            switch (version)
            {
                case "1":
                    _userFunctionID = info.GetInt32("UserFunctionID");
                    break;
                default:
                    throw new SerializationException("Version not recognized");
            }
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            ProgramSerialization.HandleStandardSerializationSteps(info, context);
            base.GetObjectData(info, context);
            info.AddValue("UserFunctionTaskVersion", _version);
            info.AddValue("UserFunctionID", _userFunctionID);
        }
    }
}
