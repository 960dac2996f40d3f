using System;

namespace Zenranix.Modeler.Packages.Exceptions
{
    /// <summary>
    /// Exception occurred while importing a <see cref="Core.Document"/>.
    /// </summary>
    public class ImportDocumentException : Exception
    {
        /// <summary>
        /// The only constructor, so every import failure is raised with an inner exception.
        /// </summary>
        public ImportDocumentException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
