using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security.Permissions;
using ElbeRix.ScriptStudio.Core.Serialization;

namespace ElbeRix.ScriptStudio.Core.Tasks.UserFunctions
{
    /// <summary>
    /// Task logic of a user function call. The engine runs the function's snippet as the
    /// container's child snippet, so there is nothing more to run here.
    /// </summary>
    [Serializable]
    internal class UserFunctionTaskImplementation : IContainerTaskImplementation, ISerializable
    {
        private const string _version = "1";

        private ITaskCore _taskCore;

        public UserFunctionTaskImplementation()
        {
        }

        public void Initialize(ITaskCore taskCore)
        {
            _taskCore = taskCore;
        }

        public void Run()
        {
        }

        public void Reset()
        {
        }

        [Browsable(false)]
        public string TaskTypeName
        {
            get { return "User Function"; }
        }

        /// <summary>
        /// Calls are dragged from the user functions list, not from the toolbox.
        /// </summary>
        [Browsable(false)]
        public string TreePath
        {
            get { return "None"; }
        }

        protected UserFunctionTaskImplementation(SerializationInfo info, StreamingContext context)
        {
            string version = info.GetString("UserFunctionTaskImplementationVersion");
            switch (version)
            {
                case "1":
                    _taskCore = (ITaskCore)info.GetValue("TaskCore", typeof(ITaskCore));
                    break;
                default:
                    throw new SerializationException("Version not recognized");
            }
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            ProgramSerialization.HandleStandardSerializationSteps(info, context);
            info.AddValue("UserFunctionTaskImplementationVersion", _version);
            info.AddValue("TaskCore", _taskCore);
        }
    }
}
