/*
 * Forwards every constructor to VariableException with the same arguments and adds nothing else.
 * Code can catch it by its own type or through the shared base, and the offending Variable is
 * available only when one of the Variable-taking overloads was used.
 */
using System;
using ElbeRix.ScriptStudio.Core.Expressions;

namespace ElbeRix.ScriptStudio.Core.Exceptions
{
    [Serializable]
    public class InvalidVariableNameException : VariableException
    {
        public InvalidVariableNameException()
            : base()
        {
        }

        public InvalidVariableNameException(string message)
            : base(message)
        {
        }

        public InvalidVariableNameException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// When only a Variable is given, Message falls back to the framework's default text, so
        /// handlers must read the Variable property for details.
        /// </summary>
        public InvalidVariableNameException(Variable variable)
            : base(variable)
        {
        }

        public InvalidVariableNameException(Variable variable, string message)
            : base(variable, message)
        {
        }

        public InvalidVariableNameException(Variable variable, string message, Exception innerException)
            : base(variable, message, innerException)
        {
        }

        /// <summary>
        /// Serialization constructor; its arguments go straight to the base constructor without
        /// further handling.
        /// </summary>
        public InvalidVariableNameException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
