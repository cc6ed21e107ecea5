/*
 * Exception that can carry the Variable involved in a failure alongside the usual message and
 * inner exception. The Variable-taking constructors pair each standard Exception constructor with
 * an extra Variable argument and store it, while the others leave it null.
 */
using System;
using ElbeRix.ScriptStudio.Core.Expressions;

namespace ElbeRix.ScriptStudio.Core.Exceptions
{
    [Serializable]
    public class VariableException : Exception
    {
        private Variable _variable;

        public Variable Variable
        {
            get { return _variable; }
            // The private setter means the Variable can be assigned only by this class's
            // constructors, so it stays fixed once the exception is created.
            private set { _variable = value; }
        }

        public VariableException()
        {
        }

        public VariableException(string message)
            : base(message)
        {
        }

        public VariableException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// No message is passed on, so Exception's default message applies.
        /// </summary>
        public VariableException(Variable variable)
        {
            Variable = variable;
        }

        public VariableException(Variable variable, string message)
            : base(message)
        {
            Variable = variable;
        }

        public VariableException(Variable variable, string message, Exception innerException)
            : base(message, innerException)
        {
            Variable = variable;
        }

        /// <summary>
        /// Protected, so only derived types reach it through their own serialization constructors.
        /// </summary>
        protected VariableException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
