/*
 * Exception that carries a message and the inner exception that caused it.
 */
using System;

namespace Zenranix.Modeler.Packages
{
    public class BadZipFileException : Exception
    {
        public BadZipFileException(string message, Exception innerException) :
            base(message, innerException)
        {
        }
    }
}
