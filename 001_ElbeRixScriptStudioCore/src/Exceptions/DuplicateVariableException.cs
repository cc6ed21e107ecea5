/*
 * Adds no state or behavior of its own: each constructor hands its arguments unchanged to the
 * matching VariableException constructor. The Variable property is therefore filled only by the
 * overloads that take a Variable, and a catch block can target this type or any VariableException.
 */
using System;
using ElbeRix.ScriptStudio.Core.Expressions;

namespace ElbeRix.ScriptStudio.Core.Exceptions
{
    [Serializable]
    public class DuplicateVariableException : VariableException
    {
        public DuplicateVariableException()
            : base()
        {
        }

        public DuplicateVariableException(string message)
            : base(message)
        {
        }

        public DuplicateVariableException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Overloads taking a Variable store it for handlers to read back through Variable; the one
        /// without a message keeps the framework's default message.
        /// </summary>
        public DuplicateVariableException(Variable variable)
            : base(variable)
        {
        }

        public DuplicateVariableException(Variable variable, string message)
            : base(variable, message)
        {
        }

        public DuplicateVariableException(Variable variable, string message, Exception innerException)
            : base(variable, message, innerException)
        {
        }

        /// <summary>
        /// Lets the serialization machinery rebuild the exception by passing the stored data on to
        /// the base constructor.
        /// </summary>
        public DuplicateVariableException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
