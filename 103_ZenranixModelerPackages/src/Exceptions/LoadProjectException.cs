using System;

namespace Zenranix.Modeler.Packages.Exceptions
{
    /// <summary>
    /// Exception indicates an issue loading a project, e.g. project too new for Studio or package maintenance in progress
    /// </summary>
    public class LoadProjectException : Exception
    {
        /// <summary>
        /// For load failures with no underlying exception to wrap.
        /// </summary>
        public LoadProjectException(string message) :
            base(message)
        { }

        /// <summary>
        /// Keeps the causing exception as InnerException.
        /// </summary>
        public LoadProjectException(string message, Exception innerException) :
            base(message, innerException)
        { }
    }
}
