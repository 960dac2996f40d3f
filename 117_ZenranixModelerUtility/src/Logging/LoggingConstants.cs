using NLog;
using NLog.Targets;

namespace Zenranix.Modeler.Utility.Logging
{
	/// <summary>
	/// Defaults shared by the logging setup. The ${...} parts are NLog layout renderers, which are
	/// resolved when a message is logged, not when this class is compiled.
	/// </summary>
	public static class LoggingConstants
	{
		/// <summary>
		/// Default logging rule name
		/// </summary>
		public const string DEFAULT_LOG_RULE_NAME = "Default";

		/// <summary>
		/// Default log file directory path
		/// </summary>
		public const string DEFAULT_LOG_FILE_DIR_PATH = @"${specialfolder:folder=LocalApplicationData:dir=Zenranix}/log/";

		/// <summary>
		/// Default log archive file directory path
		/// </summary>
		public const string DEFAULT_LOG_ARCHIVE_FILE_DIR_PATH = @"${specialfolder:folder=LocalApplicationData:dir=Zenranix}/log/";

		/// <summary>
		/// Date: YYYY-MM-DD HH:mm:ss.ffff (LongDate)
		/// Level: Default NLog logging level
		/// </summary>
		public const string DEFAULT_LOG_ENTRY_LAYOUT = "${longdate} ${level:uppercase=true} ${logger} ${message}${onexception:inner=${newline}${exception:format=ToString}}";

		/// <summary>
		/// This is the file name used when AddLoggerConfig is given no logFileName.
		/// </summary>
		public const string DEFAULT_LOG_FILE_NAME = "log.txt";
		/// <summary>
		/// NLog replaces {#} with the archive number, for example log.1.txt and log.2.txt, in the
		/// same folder as log.txt because the two directory constants are equal.
		/// </summary>
		public const string DEFAULT_LOG_ARCHIVE_FILE_NAME = "log.{#}.txt";
		/// <summary>
		/// Archives once a day. Together with DEFAULT_MAX_ARCHIVE_FILES = 30, this keeps about 30
		/// days of logs.
		/// </summary>
		public const FileArchivePeriod DEFAULT_LOG_FILE_ARCHIVE_PERIOD = FileArchivePeriod.Day;
		/// <summary>
		/// With Rolling numbering, existing archive numbers shift each time a new archive is made.
		/// </summary>
		public const ArchiveNumberingMode DEFAULT_LOG_ARCHIVE_NUMBERING_MODE = ArchiveNumberingMode.Rolling;

		/// <summary>
		/// Description: int. Maximum number of log archive to keep files for
		/// </summary>
		public const int DEFAULT_MAX_ARCHIVE_FILES = 30;
	}
}
