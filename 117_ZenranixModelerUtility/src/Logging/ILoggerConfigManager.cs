using Generic.DI.Attributes;
using NLog.Targets;

namespace Zenranix.Modeler.Utility.Logging
{
	/// <summary>
	/// Adds a rule at runtime, so a subsystem can log its own name pattern to a separate file.
	/// </summary>
	public interface ILoggerConfigManager
	{
		/// <summary>
		/// Adds a new <see cref="NLog.Config.LoggingRule"/> with specified file targets and minimum log level with specified <paramref name="loggerNamePattern"/>.
		/// </summary>
		/// <param name="minLogLevel">Minimum logging level this logging rule applies to</param>
		/// <param name="maxLogLevel">Maximum logging level this logging rule applies to</param>
		/// <param name="logsSubDir">
		/// Absolute log directory/sub-directory path or path relative to default home directory.
		/// Used together with <paramref name="logFileName"/> to create a log and log archive file targets.
		/// </param>
		/// <param name="loggerNamePattern">Logger name pattern, e.g. My.* would match any logger starting with "MyLogger".<para/>
		/// Asterisks (*) can be used on any side.</param>
		/// <param name="logFileName">
		/// Absolute log file path or name, including file extension.
		/// If is not provided it defaults to <see cref="LoggingConstants.DEFAULT_LOG_FILE_NAME"/>.
		/// Used to create a log and log archive file targets.
		/// </param>
		void AddLoggerConfig(LogLevel minLogLevel, LogLevel maxLogLevel, string logsSubDir,
			string loggerNamePattern, string logFileName = null);
	}
}
