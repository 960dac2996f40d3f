/*
 * Defines an exception type carrying a message, and optionally the exception that caused it.
 */
using System;

namespace Zenranix.Shared.CustomWidgets.Xml
{
    public class WidgetFormatException : Exception
    {
        public WidgetFormatException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Passes the cause to the base class, which keeps it as InnerException.
        /// </summary>
        public WidgetFormatException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
