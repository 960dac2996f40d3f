/*
 * Forwards the extensions' log calls to a single logger obtained for this class, prefixing each
 * message with the caller-supplied file name and member name.
 */
using System;
using System.IO;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.StudioPro.ExtensionsAPI.Services;

namespace Zenranix.Modeler.Extensibility.Services
{
    /// <summary>
    /// Writes the extensions' log messages to the IDE's log, each prefixed with the class and member
    /// that logged it.
    /// </summary>
    [Service]
    public class LogService : ILogService
    {
        private readonly ILogger logger;

        public LogService(ILogManager logManager)
        {
            // All extensions share this one logger, so their entries are told apart only by the
            // prefix.
            logger = logManager.GetCurrentClassLogger();
        }

        public void Debug(string message, string memberName = "", string filePath = "") =>
            logger.Log(LogLevel.Debug, Format(message, memberName, filePath));

        public void Info(string message, string memberName = "", string filePath = "") =>
            logger.Log(LogLevel.Info, Format(message, memberName, filePath));

        public void Warn(string message, string memberName = "", string filePath = "") =>
            logger.Log(LogLevel.Warn, Format(message, memberName, filePath));

        /// <summary>
        /// The exception is passed to the logger separately rather than being folded into the
        /// message text.
        /// </summary>
        public void Error(string message, Exception exception = null, string memberName = "", string filePath = "") =>
            logger.Log(LogLevel.Error, Format(message, memberName, filePath), exception);

        /// <summary>
        /// For example, filePath "C:\src\MyCheck.cs", memberName "Run" and message "started" give
        /// "MyCheck.Run: started". With both defaults left empty, the prefix is just ".".
        /// </summary>
        private static string Format(string message, string memberName, string filePath) =>
            $"{Path.GetFileNameWithoutExtension(filePath)}.{memberName}: {message}";
    }
}
