/*
 * Base exception with no members beyond the four standard Exception constructors. These include
 * the serialization one, which a [Serializable] exception needs in order to be rebuilt from
 * SerializationInfo.
 */
using System;

namespace ElbeRix.ScriptStudio.Core.Exceptions
{
    [Serializable]
    public class ExpressionException : Exception
	{
		public ExpressionException()
		{
		}

		public ExpressionException(string message)
            : base(message)
		{
		}

        public ExpressionException(string message, Exception innerException)
            : base(message, innerException)
		{
		}

        public ExpressionException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
		{
		}
	}
}
