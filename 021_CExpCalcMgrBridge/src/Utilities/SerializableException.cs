/*
 * Exception type marked Serializable, so it can be serialized with its message and inner
 * exception.
 */
using System;

namespace Utilities
{
    [Serializable]
    internal class SerializableException : System.Exception
    {
        public const string NestedExceptionMessage = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";
        /// <summary>
        /// Deserialization constructor that rebuilds the base exception state from serialized data.
        /// </summary>
        protected SerializableException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        public SerializableException(string message, System.Exception innerException) : base(message, innerException) { }
        public SerializableException(string message) : base(message) { }
    };
}
