/*
 * Exception for a connection between the same input and output sockets that already exists; both
 * socket controls catch it while accepting a drop and show an error box. Each of its four
 * constructors, including the serialization one, only passes its arguments on to Exception.
 */
using System;

namespace ElbeRix.ScriptStudio.Core.Connections
{
    [Serializable()]
    class DuplicateConnectionException : Exception
    {
        public DuplicateConnectionException()
            : base()
        { }

        public DuplicateConnectionException(String message)
            : base(message)
        { }

        public DuplicateConnectionException(String message, Exception innerException)
            : base(message, innerException)
        { }

        public DuplicateConnectionException(System.Runtime.Serialization.SerializationInfo info,
                                            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        { }
    }
}
