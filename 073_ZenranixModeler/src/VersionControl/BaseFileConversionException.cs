/*
 * Exception for a cached base project file that can't be fetched, read, converted or saved,
 * carrying an optional Details string alongside the message.
 */
using System;

namespace Zenranix.Modeler.VersionControl
{
    public class BaseFileConversionException : Exception
    {
        public BaseFileConversionException(string message)
            : base(message) { }

        public BaseFileConversionException(string message, Exception innerException)
            : base(message, innerException)
        {
            // Details holds the inner exception's full ToString text, or null when the inner
            // exception is null.
            this.Details = innerException?.ToString();
        }

        public BaseFileConversionException(string message, string details)
            : base(message)
        {
            this.Details = details;
        }

        public string Details { get; }
    }
}
