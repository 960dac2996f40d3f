/*
 * Finds NLog's log files and turns the performance lines in one of them into sessions of nested
 * timing measurements. ReadLogFile reads the whole file into memory and opens a new session at
 * each startup line or [S] line. It buffers the [M] lines that follow and converts them into
 * measurements when the next session begins or the file ends. ProcessMeasurementLogLines groups
 * those lines by their second field, and SetParentIds rebuilds the tree from each line's depth.
 * GetAllAvailableLogFiles and GetCurrentLogFile only locate paths; ReadLogFile then fills the
 * chosen PerformanceLogFileData in place.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using NLog.Targets;

namespace Zenranix.Modeler.Core.View.Profiling
{
    /// <summary>
    /// Holds only the two injected services; all parsing state lives in locals of each ReadLogFile
    /// call.
    /// </summary>
    [Service]
    internal class PerformanceLogFileManager : IPerformanceLogFileManager
    {
        private readonly IFileSystem fileSystem;
        private readonly IDialogs dialogs;

        /// <summary>
        /// Groups: 1 format version, 2 the key measurements are grouped by, 3 depth, 4 a run of
        /// dots whose length becomes the indentation, 5 description up to the next ']', 6 elapsed
        /// time.
        /// </summary>
        private const string MEASUREMENT_REGEX_VERSION_1 = @"\[PERF:(\d+)\] \[M\] \[(\d*)\] \[(\d*)\] \[(\.*)\] \[([^\]]*)\] \[(\d*)\]";
        /// <summary>
        /// Adds groups 7 to 9, read as CPU time, managed memory and unmanaged memory; only the last
        /// may carry a minus sign.
        /// </summary>
        private const string MEASUREMENT_REGEX_VERSION_2 = @"\[PERF:(\d+)\] \[M\] \[(\d*)\] \[(\d*)\] \[(\.*)\] \[([^\]]*)\] \[(\d*)\] \[(\d*)\] \[(\d*)\] \[(-?\d*)\]";

        public PerformanceLogFileManager(IFileSystem fileSystem, IDialogs dialogs)
        {
            this.fileSystem = fileSystem;
            this.dialogs = dialogs;
        }

        /// <summary>
        /// The result carries just the path; ReadLogFile fills version and sessions afterwards.
        /// </summary>
        public PerformanceLogFileData GetCurrentLogFile()
        {
            var logFilePath = GetCurrentLogFilePath();
            return new PerformanceLogFileData { LogFilePath = logFilePath };
        }

        /// <summary>
        /// Runs lazily as an iterator, so the directory is listed only when the result is
        /// enumerated.
        /// </summary>
        public IEnumerable<PerformanceLogFileData> GetAllAvailableLogFiles()
        {
            // GetLogDirectory gives the parent of the current log's folder, so the sibling
            // folders, one per run, are searched.
            var directoriesToSearch = GetLogDirectory().EnumerateDirectories();

            foreach (var directoryToSearch in directoriesToSearch)
            {
                // Only folders whose name begins with a digit count; the whole folder name is
                // passed on unparsed as the timestamp text.
                var startsWithDateTime = Regex.Match(directoryToSearch.Name, @"^\d").Success;
                var containsALogFile = directoryToSearch.GetFiles().Any(f => f.Name == "log.txt");

                if (startsWithDateTime && containsALogFile)
                {
                    var logFilePath = Path.Combine(directoryToSearch.FullName, "log.txt");
                    var logTimestamp = directoryToSearch.Name;
                    yield return new PerformanceLogFileData(logFilePath, logTimestamp);
                }
            }
        }

        public void ReadLogFile(PerformanceLogFileData logFileData)
        {
            if (logFileData == null)
            {
                return;
            }

            // An empty path resets the data to an empty state instead of reading.
            if (string.IsNullOrEmpty(logFileData.LogFilePath))
            {
                logFileData.Version = null;
                logFileData.Sessions.Clear();
                logFileData.SelectedSession = null;
                return;
            }

            var performanceLogFileSessions = new List<PerformanceLogFileSession>();

            try
            {
                PerformanceLogFileSession currentSession = null;
                var regexGroupCollections = new List<GroupCollection>();
                // The path stays registered with the file system service only while reading; the
                // finally block unregisters it even when parsing throws.
                fileSystem.AddAllowedPath(logFileData.LogFilePath);

                foreach (var logLine in ReadAllLogLines(logFileData.LogFilePath))
                {
                    var startupLogLine = Regex.Match(logLine, @"Starting Zenranix (Studio Pro|Modeler) (.*)\.");
                    if (startupLogLine.Success)
                    {
                        // Each startup line overwrites the version, so the last startup in the
                        // file wins.
                        logFileData.Version = startupLogLine.Groups[2].Value;

                        // Closing the previous session: its buffered lines are converted and the
                        // buffer cleared so they don't carry into the new session.
                        if (currentSession != null)
                        {
                            ProcessMeasurementLogLines(regexGroupCollections, currentSession);
                            regexGroupCollections.Clear();
                            performanceLogFileSessions.Add(currentSession);
                        }

                        currentSession = new PerformanceLogFileSession("Studio Pro Start", GetDateTime(logLine));
                        continue;
                    }

                    var sessionLogLine = Regex.Match(logLine, @"\[PERF:(\d+)\] \[S\] (.*)");
                    if (sessionLogLine.Success)
                    {
                        // A version above 2 throws, which lands in the catch below.
                        ValidateLogVersion(int.Parse(sessionLogLine.Groups[1].Value));

                        if (currentSession != null)
                        {
                            ProcessMeasurementLogLines(regexGroupCollections, currentSession);
                            regexGroupCollections.Clear();
                            performanceLogFileSessions.Add(currentSession);
                        }

                        currentSession = new PerformanceLogFileSession(sessionLogLine.Groups[2].Value, GetDateTime(logLine));
                        continue;
                    }

                    // Lines found before any start or session marker belong to no session and
                    // are skipped.
                    if (currentSession == null)
                    {
                        continue;
                    }

                    // Lines matching neither a marker nor a measurement are ignored.
                    var measurementLogLine = Regex.Match(logLine, @"\[PERF:(\d+)\] \[M\] (.*)");
                    if (measurementLogLine.Success)
                    {
                        var version = int.Parse(measurementLogLine.Groups[1].Value);
                        ValidateLogVersion(version);

                        // Version 1 uses the six-field pattern; any other accepted version uses
                        // the nine-field one. Lines failing the full pattern are dropped without
                        // notice.
                        var match = Regex.Match(logLine, version == 1 ? MEASUREMENT_REGEX_VERSION_1 : MEASUREMENT_REGEX_VERSION_2);

                        if (match.Success)
                        {
                            // Only the captured groups are kept; conversion waits until the
                            // session is closed.
                            regexGroupCollections.Add(match.Groups);
                        }
                    }
                }

                // The last session has no following marker to close it, so it is flushed here.
                if (currentSession != null)
                {
                    ProcessMeasurementLogLines(regexGroupCollections, currentSession);
                    performanceLogFileSessions.Add(currentSession);
                }
            }
            catch (Exception e)
            {
                // The error is shown, and sessions closed before the failing line are still stored
                // below; the session being built at that point is lost.
                dialogs.Info(Localizations.I18n("An error occurred while reading the log file '{0}'.", new object[] { logFileData.LogFilePath }), e);
            }
            finally
            {
                fileSystem.RemoveAllowedPath(logFileData.LogFilePath);
            }

            logFileData.Sessions.Clear();
            // Newest first; sessions without a parsable time get DateTime.MinValue and end up
            // last.
            logFileData.Sessions.AddRange(performanceLogFileSessions.OrderByDescending(s => s.SessionStartTime));
        }

        private static List<string> ReadAllLogLines(string logFilePath)
        {
            var lines = new List<string>();

            // FileShare.ReadWrite allows reading a file the logger may still hold open for
            // writing; all lines are read up front so the file is closed before parsing.
            using (var file = new FileStream(logFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var sr = new StreamReader(file))
            {
                while (!sr.EndOfStream)
                {
                    var line = sr.ReadLine();

                    if (line == null)
                    {
                        break;
                    }

                    lines.Add(line);
                }
                return lines;
            }
        }

        private static void ProcessMeasurementLogLines(List<GroupCollection> regexGroupCollections,
            PerformanceLogFileSession session)
        {
            // The counter runs across all groups of one call, so ids are unique within a session
            // and restart at 0 for the next.
            var measurementIdCounter = 0;

            // Measurements are grouped by the second captured field so that each group is processed separately.
            foreach (var regexLinesForOneThread in regexGroupCollections.GroupBy(g => g[2].Value))
            {
                var newMeasurements = new List<PerformanceMeasurement>();

                foreach (var regexGroup in regexLinesForOneThread)
                {
                    // The version comes from each line's own PERF tag, so version 1 and 2 lines
                    // can be mixed in one session.
                    var version = int.Parse(regexGroup[1].Value);
                    var depth = int.Parse(regexGroup[3].Value);
                    var indentation = regexGroup[4].Value;
                    var indentationLength = indentation.Length;
                    var description = regexGroup[5].Value;
                    var elapsedTime = int.Parse(regexGroup[6].Value);

                    // Version 1 lines have no resource fields, so these stay 0.
                    var cpuTime = 0L;
                    var managedMemory = 0L;
                    var unmanagedMemory = 0L;

                    if (version == 2)
                    {
                        cpuTime = long.Parse(regexGroup[7].Value);
                        managedMemory = long.Parse(regexGroup[8].Value);
                        unmanagedMemory = long.Parse(regexGroup[9].Value);
                    }

                    // -1 marks no parent until SetParentIds assigns one.
                    var measurement = new PerformanceMeasurement(measurementIdCounter++, -1, depth, indentationLength,
                        description, elapsedTime, cpuTime, managedMemory, unmanagedMemory);

                    newMeasurements.Add(measurement);
                }

                // Parent ids are resolved per group, so a parent is never taken from another
                // group.
                session.Measurements.AddRange(SetParentIds(newMeasurements));
            }
        }

        private static void ValidateLogVersion(int version)
        {
            if (version > 2)
            {
                throw new InvalidOperationException($"The version of the performance log is {version}, but only versions {2} and lower are supported.");
            }
        }

        /// <summary>
        /// In log order a child appears before the measurement enclosing it; walking in reverse
        /// meets each parent first. The stack holds the ids along the current path. Example,
        /// reversed: C(depth 0, id 2), B(depth 1, id 1), A(depth 1, id 0): C pushes 2; B is deeper,
        /// so its parent is Peek() = 2 and 1 is pushed; A is at equal depth, so 1 is popped and its
        /// parent is again 2.
        /// </summary>
        private static List<PerformanceMeasurement> SetParentIds(List<PerformanceMeasurement> measurements)
        {
            var currentIndent = -1;
            var previousElementIds = new Stack<int>();
            var updatedMeasurements = new List<PerformanceMeasurement>();

            // Reverse works in place on the passed list, which the caller doesn't use afterwards.
            measurements.Reverse(); // We process the log from the bottom up, so that's why we reverse the order here.

            foreach (var measurement in measurements)
            {
                var updatedMeasurement = measurement;

                if (measurement.Depth == currentIndent)
                {
                    previousElementIds.Pop();
                    if (measurement.Depth > 0)
                    {
                        // The with expression yields a copy carrying the new ParentId; depth 0
                        // entries stay roots with -1.
                        updatedMeasurement = measurement with { ParentId = previousElementIds.Peek() };
                    }
                    previousElementIds.Push(measurement.Id);
                }
                else if (measurement.Depth > currentIndent)
                {
                    if (measurement.Depth > 0)
                    {
                        updatedMeasurement = measurement with { ParentId = previousElementIds.Peek() };
                    }
                    previousElementIds.Push(measurement.Id);
                }
                else if (measurement.Depth < currentIndent)
                {
                    // popAmount + 1 entries are removed: every level deeper than the new depth
                    // plus the previous sibling at that depth. E.g. stack [5,4,3] at depth 2, next
                    // at depth 1: popAmount 1, two pops leave [5], so the parent is 5.
                    var popAmount = currentIndent - measurement.Depth;
                    for (var i = 0; i <= popAmount; i++)
                    {
                        previousElementIds.Pop();
                    }
                    if (measurement.Depth > 0)
                    {
                        updatedMeasurement = measurement with { ParentId = previousElementIds.Peek() };
                    }
                    previousElementIds.Push(measurement.Id);
                }

                updatedMeasurements.Add(updatedMeasurement);
                currentIndent = measurement.Depth;
            }

            // Restores log order for the caller.
            updatedMeasurements.Reverse(); // The list is reverted after processing.
            return updatedMeasurements;
        }

        private static DateTime GetDateTime(string logLine)
        {
            // Expects date, time and exactly four fractional digits; lines without that return
            // DateTime.MinValue.
            var match = Regex.Match(logLine, @"(\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}\.\d{4})");

            if (match.Success)
            {
                return DateTime.Parse(match.Groups[0].Value);
            }

            return DateTime.MinValue;
        }

        private static string GetCurrentLogFilePath()
        {
            // Takes the first FileTarget in the NLog configuration and renders its file name
            // layout with an empty event; yields null when there is no file target.
            return NLog.LogManager.Configuration.AllTargets.OfType<FileTarget>().FirstOrDefault()?.FileName.Render(new NLog.LogEventInfo());
        }

        private static DirectoryInfo GetLogDirectory()
        {
            var logFilePath = GetCurrentLogFilePath();
            var logDirectoryPath = Path.GetDirectoryName(logFilePath);

            if (!string.IsNullOrEmpty(logDirectoryPath))
            {
                // The parent of the folder holding the current log, that is the folder containing
                // all run folders.
                return Directory.GetParent(logDirectoryPath);
            }

            return null;
        }
    }
}
