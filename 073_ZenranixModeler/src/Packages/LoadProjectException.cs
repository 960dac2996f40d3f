/*
 * Signals that a project could not be loaded, optionally with the underlying cause.
 */
using System;

namespace Zenranix.Modeler.Packages
{
    public class LoadProjectException : Exception
    {
        public LoadProjectException(string message) : base(message) { }

        public LoadProjectException(string message, Exception innerException) : base(message, innerException) { }
    }
}
