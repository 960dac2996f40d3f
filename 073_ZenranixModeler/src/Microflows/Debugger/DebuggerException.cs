/*
 * Exception for debugger failures. Its Type tells callers the kind: NotFound, Unauthorized,
 * Server, Client or NotConnected.
 */
using System;

namespace Zenranix.Modeler.Microflows.Debugger
{
    public sealed class DebuggerException : ApplicationException
    {
        public DebuggerException(DebuggerExceptionType type, string message, Exception innerException = null) : base(message, innerException)
        {
            Type = type;
        }

        public DebuggerExceptionType Type { get; private set; }
    }
}
