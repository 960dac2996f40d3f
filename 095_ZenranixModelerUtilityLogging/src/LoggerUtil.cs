/*
 * Extension methods on ILogger give each of the six levels, Trace through Fatal, three forms: a
 * plain message, a composite format string with arguments, and a message with an exception. Every
 * method checks the logger's matching Is...Enabled flag first and only then calls Log. The first
 * two forms pass null as the exception.
 */
using System;
using Zenranix.Common;

namespace Zenranix.Modeler.Utility.Logging;

public static class LoggerUtil {
    /// <summary>
    /// When the level is off, Log is never called.
    /// </summary>
    public static void Trace(this ILogger logger, string message) {
        if (logger.IsTraceEnabled) {
            logger.Log(LogLevel.Trace, message, null);
        }
    }

    [StringFormatMethod("message")]
    public static void Trace(this ILogger logger, string message, params object[] args) {
        if (logger.IsTraceEnabled) {
            logger.Log(LogLevel.Trace, String.Format(message, args), null);
        }
    }

    /// <summary>
    /// The message goes to Log as given, without String.Format, so braces in it are not treated as
    /// placeholders here.
    /// </summary>
    public static void TraceException(this ILogger logger, string message, Exception exception) {
        if (logger.IsTraceEnabled) {
            logger.Log(LogLevel.Trace, message, exception);
        }
    }

    public static void Debug(this ILogger logger, string message) {
        if (logger.IsDebugEnabled) {
            logger.Log(LogLevel.Debug, message, null);
        }
    }

    [StringFormatMethod("message")]
    public static void Debug(this ILogger logger, string message, params object[] args) {
        if (logger.IsDebugEnabled) {
            logger.Log(LogLevel.Debug, String.Format(message, args), null);
        }
    }

    public static void DebugException(this ILogger logger, string message, Exception exception) {
        if (logger.IsDebugEnabled) {
            logger.Log(LogLevel.Debug, message, exception);
        }
    }

    public static void Info(this ILogger logger, string message) {
        if (logger.IsInfoEnabled) {
            logger.Log(LogLevel.Info, message, null);
        }
    }

    [StringFormatMethod("message")]
    public static void Info(this ILogger logger, string message, params object[] args) {
        if (logger.IsInfoEnabled) {
            logger.Log(LogLevel.Info, String.Format(message, args), null);
        }
    }

    public static void InfoException(this ILogger logger, string message, Exception exception) {
        if (logger.IsInfoEnabled) {
            logger.Log(LogLevel.Info, message, exception);
        }
    }

    public static void Warn(this ILogger logger, string message) {
        if (logger.IsWarnEnabled) {
            logger.Log(LogLevel.Warn, message, null);
        }
    }

    [StringFormatMethod("message")]
    public static void Warn(this ILogger logger, string message, params object[] args) {
        if (logger.IsWarnEnabled) {
            logger.Log(LogLevel.Warn, String.Format(message, args), null);
        }
    }

    public static void WarnException(this ILogger logger, string message, Exception exception) {
        if (logger.IsWarnEnabled) {
            logger.Log(LogLevel.Warn, message, exception);
        }
    }

    public static void Error(this ILogger logger, string message) {
        if (logger.IsErrorEnabled) {
            logger.Log(LogLevel.Error, message, null);
        }
    }

    [StringFormatMethod("message")]
    public static void Error(this ILogger logger, string message, params object[] args) {
        if (logger.IsErrorEnabled) {
            logger.Log(LogLevel.Error, String.Format(message, args), null);
        }
    }

    public static void ErrorException(this ILogger logger, string message, Exception exception) {
        if (logger.IsErrorEnabled) {
            logger.Log(LogLevel.Error, message, exception);
        }
    }

    public static void Fatal(this ILogger logger, string message) {
        if (logger.IsFatalEnabled) {
            logger.Log(LogLevel.Fatal, message, null);
        }
    }

    [StringFormatMethod("message")]
    public static void Fatal(this ILogger logger, string message, params object[] args) {
        if (logger.IsFatalEnabled) {
            logger.Log(LogLevel.Fatal, String.Format(message, args), null);
        }
    }

    /// <summary>
    /// The exception is handed to Log unchanged alongside the message rather than being folded into
    /// the text.
    /// </summary>
    public static void FatalException(this ILogger logger, string message, Exception exception) {
        if (logger.IsFatalEnabled) {
            logger.Log(LogLevel.Fatal, message, exception);
        }
    }
}
