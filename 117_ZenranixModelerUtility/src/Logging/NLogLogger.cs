/*
 * Adapts an NLog.Logger to the modeler's ILogger. Log maps the modeler's LogLevel to NLog's level
 * object and forwards the message, with the exception when there is one. The enabled flags read
 * the wrapped logger directly, so LoggerUtil's guards follow NLog's configuration.
 */
using System;
using LogLevel = Zenranix.Modeler.Utility.Logging.LogLevel;
using NLog;

namespace Zenranix.Modeler.Utility.Logging
{
    class NLogLogger : ILogger {
        private readonly NLog.Logger logger;

        public NLogLogger(NLog.Logger logger)
        {
            this.logger = logger;
        }

        public void Log(LogLevel level, string message, Exception exception)
        {
            if (exception == null)
                logger.Log(GetLevel(level), message);
            else
                logger.Log(GetLevel(level), exception, message, Array.Empty<object>());
        }

        /// <summary>
        /// Each read delegates to the wrapped NLog logger and caches nothing here.
        /// </summary>
        public bool IsTraceEnabled => logger.IsTraceEnabled;
        public bool IsDebugEnabled => logger.IsDebugEnabled;
        public bool IsInfoEnabled => logger.IsInfoEnabled;
        public bool IsWarnEnabled => logger.IsWarnEnabled;
        public bool IsErrorEnabled => logger.IsErrorEnabled;
        public bool IsFatalEnabled => logger.IsFatalEnabled;
        
        /// <summary>
        /// Maps each of the six modeler levels to the NLog level of the same name. Any other value,
        /// such as an undefined number cast to the enum, throws ArgumentOutOfRangeException.
        /// </summary>
        private static NLog.LogLevel GetLevel(LogLevel level)
        {
            switch (level)
            {
                case LogLevel.Trace:
                    return NLog.LogLevel.Trace;
                case LogLevel.Debug:
                    return NLog.LogLevel.Debug;
                case LogLevel.Info:
                    return NLog.LogLevel.Info;
                case LogLevel.Warn:
                    return NLog.LogLevel.Warn;
                case LogLevel.Error:
                    return NLog.LogLevel.Error;
                case LogLevel.Fatal:
                    return NLog.LogLevel.Fatal;
                default:
                    throw new ArgumentOutOfRangeException(nameof(level));
            }
        }
    }
}
