using System;

namespace ElbeRix.ScriptStudio.Core.Exceptions
{
    /// <summary>
    /// Thrown when an action would nest a snippet inside itself, such as a user function that
    /// contains itself.
    /// </summary>
    [Serializable]
    public class CircularReferenceException : Exception
    {
        public CircularReferenceException(string message)
            : base(message)
        {
        }

        protected CircularReferenceException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
