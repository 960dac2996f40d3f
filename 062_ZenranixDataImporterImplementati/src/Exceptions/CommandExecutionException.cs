using System;

namespace Zenranix.DataImporter.Implementations.Exceptions
{
    /// <summary>
    /// Raised while a web-view command runs; the executors turn it into a failed command response.
    /// </summary>
    public class CommandExecutionException : Exception
    {
        public CommandExecutionException(string message) : base(message)
        {
        }

        public CommandExecutionException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
