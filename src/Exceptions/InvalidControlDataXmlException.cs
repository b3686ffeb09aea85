/*
 * Exception for control-data XML that cannot be used. It has the standard constructors plus one
 * that wraps a cause under a fixed message.
 */
using System;
using System.Runtime.Serialization;

namespace CydaVel.Exceptions
{
    public class InvalidControlDataXmlException : Exception
    {
        public InvalidControlDataXmlException()
        {
        }

        public InvalidControlDataXmlException(string message) : base(message)
        {
        }

        public InvalidControlDataXmlException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// The original exception stays reachable as InnerException behind the fixed message.
        /// </summary>
        public InvalidControlDataXmlException(Exception ex) : base("The provided XML for control data is invalid.", ex)
        {
        }

        /// <summary>
        /// Used when an instance is deserialized.
        /// </summary>
        protected InvalidControlDataXmlException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
