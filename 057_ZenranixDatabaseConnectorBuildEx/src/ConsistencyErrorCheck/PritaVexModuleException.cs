/*
 * Defines a serializable exception with an optional message; each constructor passes its arguments
 * to Exception unchanged.
 */
using System;
using System.Runtime.Serialization;

namespace Zenranix.DatabaseConnector.BuildExtension.ConsistencyErrorCheck
{
    [Serializable]
    public class PritaVexModuleException : Exception
    {
        public PritaVexModuleException()
            : base()
        {
        }

        public PritaVexModuleException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Serialization calls this constructor to rebuild the base Exception state when an
        /// instance is deserialized.
        /// </summary>
        protected PritaVexModuleException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
