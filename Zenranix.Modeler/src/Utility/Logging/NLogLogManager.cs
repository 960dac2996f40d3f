/*
 * Routes the program's logging to NLog: loggers come from LogManagerImpl, while this class owns
 * NLog's global configuration. ConfigureDefaultLogging installs a fresh configuration with one
 * catch-all rule named DEFAULT_LOG_RULE_NAME; ChangeLogLevel later finds that rule by name to move
 * its lower bound, and AddLoggerConfig appends file targets and rules to whatever configuration is
 * current. Every file target is built by CreateFileTarget, so all files share one entry layout and
 * archiving policy. The chosen level is mirrored in CurrentLogLevel and announced through
 * LogLevelChanged.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using NLog;
using NLog.Config;
using NLog.Layouts;
using NLog.Targets;
using Zenranix.Modeler.Utility.Processes;

namespace Zenranix.Modeler.Utility.Logging
{
    /// <summary>
    /// The log manager over NLog: loggers come from LogManagerImpl; the default set-up writes to
    /// the rolling log file that LoggingConstants describes.
    /// </summary>
    [Service]
    internal class NLogLogManager : ILogManager, ILoggerConfigManager
    {
        public event EventHandler LogLevelChanged;

        /// <summary>
        /// Starts at Info to match the rule ConfigureDefaultLogging creates; only ChangeLogLevel
        /// updates it, so it does not follow edits made to NLog's configuration elsewhere.
        /// </summary>
        public LogLevel CurrentLogLevel { get; private set; } = LogLevel.Info;

        /// <summary>
        /// The default configuration: every logger from Info up to the log file in the logs folder,
        /// archived daily, keeping DEFAULT_MAX_ARCHIVE_FILES archives.
        /// </summary>
        public static void ConfigureDefaultLogging()
        {
            // A brand-new configuration replaces whatever was set before, so rules added by
            // AddLoggerConfig before this call are lost; this has to run first.
            var configuration = new LoggingConfiguration();
            var target = CreateFileTarget(LoggingConstants.DEFAULT_LOG_RULE_NAME, LoggingConstants.DEFAULT_LOG_FILE_DIR_PATH, LoggingConstants.DEFAULT_LOG_FILE_NAME);
            configuration.AddTarget(target);
            // The pattern "*" matches every logger name, and with only a minimum level the rule
            // covers Info up to Fatal; the rule name is what ChangeLogLevel searches for.
            configuration.LoggingRules.Add(new LoggingRule("*", ToNLog(LogLevel.Info), target) { RuleName = LoggingConstants.DEFAULT_LOG_RULE_NAME });
            // Assigning NLog.LogManager.Configuration is what makes NLog start using the new
            // target and rule.
            NLog.LogManager.Configuration = configuration;
        }

        public ILogger GetLogger(string name)
        {
            return LogManagerImpl.GetLoggerImpl(name);
        }

        /// <summary>
        /// NoInlining keeps this method as its own stack frame, so the fixed depth 2 passed on
        /// keeps pointing at the calling class rather than at a frame further up.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ILogger GetCurrentClassLogger()
        {
            return LogManagerImpl.GetCurrentClassLoggerImpl(2);
        }

        public string GetLogsLocation()
        {
            // The directory setting is treated as an NLog layout, so it is rendered first, with an
            // empty log event since no message is involved, and then made absolute against the
            // current working directory.
            return Path.GetFullPath(new SimpleLayout(LoggingConstants.DEFAULT_LOG_FILE_DIR_PATH).Render(LogEventInfo.CreateNullEvent()));
        }

        public void OpenLogsLocation(IProcessRunner processRunner)
        {
            var location = GetLogsLocation();
            var logFile = Path.Combine(location, LoggingConstants.DEFAULT_LOG_FILE_NAME);
            // Without a process runner the folder goes straight to Process.Start for the shell to
            // open; with one, the log file is selected in the file manager when it exists and the
            // folder is opened otherwise, for example before anything has been logged.
            if (processRunner == null)
            {
                Process.Start(location);
            }
            else if (File.Exists(logFile))
            {
                processRunner.ShowFileInFileManager(logFile);
            }
            else
            {
                processRunner.OpenFolderInFileManager(location);
            }
        }

        public void ChangeLogLevel(LogLevel level)
        {
            var configuration = NLog.LogManager.Configuration;
            // With no configuration yet, only CurrentLogLevel changes and the event still fires.
            if (configuration != null)
            {
                foreach (var rule in configuration.LoggingRules)
                {
                    // Only the default rule moves: its range becomes level up to Fatal, so
                    // choosing Warn drops Info and Debug entries from the main log, while rules
                    // added by AddLoggerConfig keep their own ranges.
                    if (rule.RuleName == LoggingConstants.DEFAULT_LOG_RULE_NAME)
                        rule.SetLoggingLevels(ToNLog(level), NLog.LogLevel.Fatal);
                }
                // Loggers created earlier keep their resolved levels until NLog is told to
                // recompute them.
                NLog.LogManager.ReconfigExistingLoggers();
            }
            CurrentLogLevel = level;
            // Raised on every call, even when level equals the previous one.
            LogLevelChanged?.Invoke(this, EventArgs.Empty);
        }

        public void AddLoggerConfig(LogLevel minLogLevel, LogLevel maxLogLevel, string logsSubDir, string loggerNamePattern, string logFileName = null)
        {
            // Builds on the current configuration so the default rule and earlier additions stay
            // in place; an empty one is used when nothing is configured yet.
            var configuration = NLog.LogManager.Configuration ?? new LoggingConfiguration();
            // A relative logsSubDir is placed under GetLogsLocation(), so "sync" becomes a sync
            // folder inside the logs folder; a rooted one is used as it stands.
            var directory = Path.IsPathRooted(logsSubDir) ? logsSubDir : Path.Combine(GetLogsLocation(), logsSubDir);
            var fileName = logFileName ?? LoggingConstants.DEFAULT_LOG_FILE_NAME;
            // The target name joins pattern and file name, for example "Sync.*:sync.log", keeping
            // targets apart when several are added; only the bare file name is passed, so the file
            // and archive paths are built under directory.
            var target = CreateFileTarget(loggerNamePattern + ":" + fileName, directory, Path.GetFileName(fileName));
            // A rooted logFileName then replaces the computed path of the live file, while its
            // archives are still written under directory.
            if (Path.IsPathRooted(fileName))
            {
                target.FileName = fileName;
            }
            configuration.AddTarget(target);
            configuration.LoggingRules.Add(new LoggingRule(loggerNamePattern, ToNLog(minLogLevel), ToNLog(maxLogLevel), target));
            // Reassigning the configuration makes NLog apply the added target and rule.
            NLog.LogManager.Configuration = configuration;
        }

        private static FileTarget CreateFileTarget(string name, string directory, string fileName)
        {
            // A "/" is added only when directory lacks a trailing separator, so "logs" and "logs/"
            // both give "logs/app.log".
            var separator = directory.EndsWith("/") || directory.EndsWith("\\") ? "" : "/";
            // Archive names put NLog's archive-number placeholder before the extension, so
            // "sync.log" gives "sync.{#}.log"; the default log file takes its own archive name
            // from LoggingConstants instead.
            var archiveName = Path.GetFileNameWithoutExtension(fileName) + ".{#}" + Path.GetExtension(fileName);
            return new FileTarget(name)
            {
                FileName = directory + separator + fileName,
                Layout = LoggingConstants.DEFAULT_LOG_ENTRY_LAYOUT,
                ArchiveFileName = directory + separator + (fileName == LoggingConstants.DEFAULT_LOG_FILE_NAME ? LoggingConstants.DEFAULT_LOG_ARCHIVE_FILE_NAME : archiveName),
                ArchiveEvery = LoggingConstants.DEFAULT_LOG_FILE_ARCHIVE_PERIOD,
                ArchiveNumbering = LoggingConstants.DEFAULT_LOG_ARCHIVE_NUMBERING_MODE,
                MaxArchiveFiles = LoggingConstants.DEFAULT_MAX_ARCHIVE_FILES,
            };
        }

        private static NLog.LogLevel ToNLog(LogLevel level)
        {
            // Trace to Fatal have the same order as NLog's levels.
            return NLog.LogLevel.FromOrdinal((int)level);
        }
    }
}
