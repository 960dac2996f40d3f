/*
 * Wraps a package read, project load or extraction failure during document import.
 */
using System;

namespace Zenranix.Modeler.Packages
{
    class ImportDocumentException : Exception
    {
        public ImportDocumentException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
