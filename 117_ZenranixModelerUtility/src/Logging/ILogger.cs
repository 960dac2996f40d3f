/*
 * Logging abstraction with a single Log method that takes a level and an optional exception, plus
 * a flag for each level that callers can check first.
 */
using System;
// ReSharper disable InconsistentNaming

namespace Zenranix.Modeler.Utility.Logging
{
    public interface ILogger
    {
        void Log(LogLevel level, string message, Exception exception = null);
        bool IsTraceEnabled { get; }
        bool IsDebugEnabled { get; }
        bool IsInfoEnabled { get; }
        bool IsWarnEnabled { get; }
        bool IsErrorEnabled { get; }
        bool IsFatalEnabled { get; }
    }
}
