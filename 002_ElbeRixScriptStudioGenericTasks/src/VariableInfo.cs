/*
 * Pairs a variable name with an expression and serializes the pair through ISerializable under a
 * version tag. In the property grid, VariableName is edited through VariableEditor and Expression
 * through ExpressionEditor. ToString returns the name, so lists display the variable. The
 * deserializing constructor rejects any stream whose version tag is not exactly 1.0 before it
 * reads either field.
 */
namespace ElbeRix.ScriptStudio.GenericTasks
{
    using System;
    using System.Text;
    using ElbeRix.ScriptStudio.Core.Expressions;
    using System.ComponentModel;
    using System.Drawing.Design;
    using ElbeRix.ScriptStudio.Core.Design.PropertyEditors;
    using System.Runtime.Serialization;
    using System.Security.Permissions;


    [Serializable]
    public class VariableInfo : ISerializable
    {
        /// <summary>
        /// Written by GetObjectData and required unchanged by the deserializing constructor.
        /// Changing it makes previously saved instances unreadable.
        /// </summary>
        private const string _version = "1.0";
        #region Private fields

        private string _variableName;
        private string _expression;

        #endregion
        #region Public properties

        [DisplayName("Variable")]
        [Editor(typeof(VariableEditor), typeof(UITypeEditor))]
        public string VariableName
        {
            get { return _variableName; }
            set { _variableName = value; }
        }

        [Editor(typeof(ExpressionEditor), typeof(UITypeEditor))]
        public string Expression
        {
            get { return _expression; }
            set { _expression = value; }
        }
        /// <summary>
        /// Returns null when no name has been set.
        /// </summary>
        public override string ToString()
        {
            return this.VariableName;
        }

        #endregion
        #region Constructors

        public VariableInfo() { }
        #endregion
        #region Serialization
        protected VariableInfo(SerializationInfo info, StreamingContext context)
        {
            string infoVersion = info.GetString("VariableInfoVersion");

            // A missing entry makes GetString throw before this check runs. The check itself
            // catches a stored null or a different tag.
            if (infoVersion == null || infoVersion != _version)
                throw new SerializationException("Version not recognized");

            this.Expression = info.GetString("Expression");
            this.VariableName = info.GetString("VariableName");
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("VariableInfoVersion", _version);
            info.AddValue("Expression", this.Expression);
            info.AddValue("VariableName", this.VariableName);
        }
        #endregion
    }
}
