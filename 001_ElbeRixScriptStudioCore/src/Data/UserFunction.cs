/*
 * A named script function whose body is a snippet of its own, numbered from a counter shared by
 * every instance. New instances draw the next number, while loaded ones restore their stored
 * number and move the counter past it so later functions don't reuse it. The parent snippet is
 * looked up from the program's root snippet on every read rather than stored.
 */
using System;
using System.Text;
using ElbeRix.ScriptStudio.Core.Data;
using System.Runtime.Serialization;
using System.Security.Permissions;
using ElbeRix.ScriptStudio.Core.Serialization;
using ElbeRix.ScriptStudio.Core.Tasks;

namespace ElbeRix.ScriptStudio.Core.Data
{
    [Serializable()]
    class UserFunction : ProgramSnippet, ISerializable
    {
        #region Constants

        private const string _version = "1";

        #endregion


        #region Fields

        /// <summary>
        /// Next ID to hand out; it starts at 1 and only grows.
        /// </summary>
        static int _lastID = 1;

        string _name;
        /// <summary>
        /// This initializer also runs for the deserialization constructor, so a loaded instance
        /// uses up a counter value before its stored ID replaces it.
        /// </summary>
        int _userFunctionID = _lastID++;

        #endregion


        #region Events

        internal event EventHandler NameChanged;

        #endregion   
     

        #region Constructors

        // Used when userFunctionTask first created.
        internal UserFunction(string name, Program program, ProgramSnippet parentSnippet)
            : base(program, parentSnippet)
        {
            CommonConstruction();
            // No handler can be attached yet, so this first assignment raises no NameChanged.
            Name = name;
        }

        private void CommonConstruction()
        {
        }

        #endregion


        #region Properties

        internal int UserFunctionID
        {
            get { return _userFunctionID; }
            private set { _userFunctionID = value; }
        }

        internal string Name
        {
            get { return _name; }
            set 
            {
                string oldValue = _name;
                _name = value; 
                // Uses string equality, so assigning the same text again raises nothing.
                if (oldValue != _name && NameChanged != null)
                {
                    NameChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Only the getter is overridden, so the base setter, which the base constructor calls,
        /// still stores a value that this getter never reads.
        /// </summary>
        internal override IProgramSnippet ParentSnippet
        {
            get 
            {
                IProgramSnippet ret = null;

                // This method allows for a my userFunction to be called inside myself recursively. 
                ret = Utility.GetParentSnippetFromUserFunction(Program.ProgramSnippet, this);
                return ret;
            }
        }
        #endregion


        #region ISerializable Implementation

        protected UserFunction(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            CommonConstruction();
            String userFunctionVersion = info.GetString("UserFunctionVersion");
            switch (userFunctionVersion)
            {
                case "1":
                    UserFunctionID = info.GetInt32("UserFunctionID");
                    // Example: with the counter at 4, loading ID 7 sets it to 8, while loading ID
                    // 2 leaves it at 4.
                    if (_lastID <= UserFunctionID)
                    {
                        _lastID = UserFunctionID + 1;
                    }
                    Name = info.GetString("Name");

                    break;
                default:
                    throw new SerializationException("Version not recognized");
            }
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            ProgramSerialization.HandleStandardSerializationSteps(info, context);
            // The base writes the snippet's fields and version first; the function's fields follow
            // under their own version key.
            base.GetObjectData(info, context);
            info.AddValue("UserFunctionVersion", _version);
            info.AddValue("UserFunctionID", UserFunctionID);
            info.AddValue("Name", Name); 
        }

        #endregion
    }
}
