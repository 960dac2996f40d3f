/*
 * Extension methods on ILogger that add one call per level (Trace, Debug, Info, Warn, Error,
 * Fatal), each forwarding to ILogger.Log with the matching LogLevel. Every method first checks the
 * logger's enabled flag for its level, so a disabled level costs only that check: no message is
 * built and Log is not called. The formatting overloads call string.Format only after the check
 * passes. The Exception overloads pass the exception through as Log's third argument, which the
 * plain overloads leave null.
 */
using System;
using Zenranix.Common;

namespace Zenranix.Modeler.Utility.Logging
{
    public static class LoggerUtil
    {
        /// <summary>
        /// The message is passed unchanged, and the null third argument means no exception is
        /// attached.
        /// </summary>
        public static void Trace(this ILogger logger, string message)
        {
            if (logger.IsTraceEnabled)
            {
                logger.Log(LogLevel.Trace, message, null);
            }
        }

        /// <summary>
        /// StringFormatMethod marks message as a composite format string for tooling, and args fill
        /// its placeholders: "{0} of {1}" with 3 and 7 gives "3 of 7".
        /// </summary>
        [StringFormatMethod("message")]
        public static void Trace(this ILogger logger, string message, params object[] args)
        {
            if (logger.IsTraceEnabled)
            {
                // string.Format throws FormatException when message names a placeholder index
                // beyond args, and ArgumentNullException when message is null. Either can happen
                // only while Trace is enabled, so a bad format can go unnoticed at higher levels.
                logger.Log(LogLevel.Trace, string.Format(message, args), null);
            }
        }

        /// <summary>
        /// The message is logged as given, not formatted, so braces in it need no escaping.
        /// </summary>
        public static void TraceException(this ILogger logger, string message, Exception exception)
        {
            if (logger.IsTraceEnabled)
            {
                logger.Log(LogLevel.Trace, message, exception);
            }
        }

        /// <summary>
        /// Debug and every level below it repeat the Trace pattern, keyed on their own enabled
        /// flag.
        /// </summary>
        public static void Debug(this ILogger logger, string message)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Log(LogLevel.Debug, message, null);
            }
        }

        [StringFormatMethod("message")]
        public static void Debug(this ILogger logger, string message, params object[] args)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Log(LogLevel.Debug, string.Format(message, args), null);
            }
        }

        public static void DebugException(this ILogger logger, string message, Exception exception)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Log(LogLevel.Debug, message, exception);
            }
        }

        public static void Info(this ILogger logger, string message)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Log(LogLevel.Info, message, null);
            }
        }

        [StringFormatMethod("message")]
        public static void Info(this ILogger logger, string message, params object[] args)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Log(LogLevel.Info, string.Format(message, args), null);
            }
        }

        public static void InfoException(this ILogger logger, string message, Exception exception)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Log(LogLevel.Info, message, exception);
            }
        }

        public static void Warn(this ILogger logger, string message)
        {
            if (logger.IsWarnEnabled)
            {
                logger.Log(LogLevel.Warn, message, null);
            }
        }
        
        [StringFormatMethod("message")]
        public static void Warn(this ILogger logger, string message, params object[] args)
        {
            if (logger.IsWarnEnabled)
            {
                logger.Log(LogLevel.Warn, string.Format(message, args), null);
            }
        }

        public static void WarnException(this ILogger logger, string message, Exception exception)
        {
            if (logger.IsWarnEnabled)
            {
                logger.Log(LogLevel.Warn, message, exception);
            }
        }

        public static void Error(this ILogger logger, string message)
        {
            if (logger.IsErrorEnabled)
            {
                logger.Log(LogLevel.Error, message, null);
            }
        }

        [StringFormatMethod("message")]
        public static void Error(this ILogger logger, string message, params object[] args)
        {
            if (logger.IsErrorEnabled)
            {
                logger.Log(LogLevel.Error, string.Format(message, args), null);
            }
        }

        public static void ErrorException(this ILogger logger, string message, Exception exception)
        {
            if (logger.IsErrorEnabled)
            {
                logger.Log(LogLevel.Error, message, exception);
            }
        }

        public static void Fatal(this ILogger logger, string message)
        {
            if (logger.IsFatalEnabled)
            {
                logger.Log(LogLevel.Fatal, message, null);
            }
        }

        [StringFormatMethod("message")]
        public static void Fatal(this ILogger logger, string message, params object[] args)
        {
            if (logger.IsFatalEnabled)
            {
                logger.Log(LogLevel.Fatal, string.Format(message, args), null);
            }
        }

        /// <summary>
        /// Fatal is filtered by IsFatalEnabled like every other level, so configuration can silence
        /// it too.
        /// </summary>
        public static void FatalException(this ILogger logger, string message, Exception exception)
        {
            if (logger.IsFatalEnabled)
            {
                logger.Log(LogLevel.Fatal, message, exception);
            }
        }
    }
}
