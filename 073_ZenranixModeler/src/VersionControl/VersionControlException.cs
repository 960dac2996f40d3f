/*
 * Serializable exception for version-control failures with the standard constructors: none, a
 * message, a message with an inner exception, and the protected one used when deserializing.
 */
using System;
using System.Runtime.Serialization;

namespace Zenranix.Modeler.VersionControl
{
    [Serializable]
    public class VersionControlException : Exception
    {
        public VersionControlException()
        {
        }

        public VersionControlException(string message)
            : base(message)
        {
        }

        public VersionControlException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected VersionControlException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
