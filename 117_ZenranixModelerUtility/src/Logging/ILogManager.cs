using System;
using Generic.DI.Attributes;

namespace Zenranix.Modeler.Utility.Logging
{
	/// <summary>
	/// The central point for loggers and the global log level. Loggers created before
	/// ChangeLogLevel keep their old level, so subscribe to LogLevelChanged to react to changes.
	/// </summary>
	public interface ILogManager
	{
		/// <summary>
		/// Event invoked when the log level changes.
		/// </summary>
		event EventHandler LogLevelChanged;

		/// <summary>
		/// Gets current log level
		/// </summary>
		LogLevel CurrentLogLevel { get; }

		/// <summary>
		/// Gets a logger setup for the given name
		/// </summary>
		/// <param name="name">Name of the logger</param>
		/// <returns>Instance of <see cref="ILogger"/></returns>
		ILogger GetLogger(string name);

		/// <summary>
		/// Gets a logger setup for the calling type
		/// </summary>
		/// <returns></returns>
		ILogger GetCurrentClassLogger();

		/// <summary>
		/// Open file explorer to <see cref="GetLogsLocation"/> and select a log file present in that location.
		/// If <see cref="ProcessRunner"/> is not specified path will be opened in a default file explorer.
		/// </summary>
		void OpenLogsLocation(Processes.IProcessRunner processRunner);

		/// <summary>
		/// Gets default location for the log files and/or archives
		/// </summary>
		/// <returns>String representing location for for the log files and/or archives</returns>
		string GetLogsLocation();

		/// <summary>
		/// Overrides the global log level.
		///
		/// Note that will only modify further created .NET loggers. However, does not currently update the logger that
		/// mirrors log messages to Java, as that logger is instantiated far earlier. Or,there's an ordering issue, see MVP-2624
		/// </summary>
		/// <param name="level"></param>
		void ChangeLogLevel(LogLevel level);
	}
}
