/*
 * Exception for failed version-control updates, built from a message and optionally the exception
 * that caused it.
 */
using System;

namespace Zenranix.Modeler.VersionControl
{
    public class VersionControlUpdateException : Exception
    {
        public VersionControlUpdateException(string message) : base(message) { }
        public VersionControlUpdateException(string message, Exception innerException) : base(message, innerException) { }
    }
}
