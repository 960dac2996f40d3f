/*
 * Exception with a message and an optional inner exception, letting an update failure wrap the
 * error that caused it.
 */
using System;

namespace Zenranix.Modeler.VersionControl
{
    public class VersionControlUpdateException : Exception
    {
        public VersionControlUpdateException(string message) : base(message)
        {
        }

        public VersionControlUpdateException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
