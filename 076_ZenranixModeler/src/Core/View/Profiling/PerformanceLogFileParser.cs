/*
 * Holds performance log data in memory: a file record with path, version, a selected session and a
 * list of sessions, each session owning a list of measurement records. File records compare by
 * version and path only, and sessions compare by start time only, so the sessions and selection
 * inside a file never affect its equality.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Zenranix.Modeler.Core.View.Profiling
{
    internal class PerformanceLogFileData
    {
        public string? LogFilePath { get; set; }
        
        public string? Version { get; set; }

        public PerformanceLogFileSession? SelectedSession { get; set; }

        /// <summary>
        /// Created once and has no setter, so callers fill this same list rather than replacing it.
        /// </summary>
        public List<PerformanceLogFileSession> Sessions { get; } = new();

        public PerformanceLogFileData()
        {
        }
        
        public PerformanceLogFileData(string logFilePath, string version)
        {
            Version = version;
            LogFilePath = logFilePath;
        }

        public override bool Equals(object? other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Requires the exact same runtime type, so an instance of a derived class never equals
            // a base instance.
            if (other.GetType() != GetType())
            {
                return false;
            }

            return Equals((PerformanceLogFileData)other);
        }
        
        private bool Equals(PerformanceLogFileData other)
        {
            return Version == other.Version && LogFilePath == other.LogFilePath;
        }

        public override int GetHashCode()
        {
            // Hashes the same two fields that Equals compares, keeping hash and equality
            // consistent.
            return HashCode.Combine(Version, LogFilePath);
        }
    }

    /// <summary>
    /// As a record struct, it gets value equality over all nine fields; the memory delta is stored
    /// as passed in, not computed from the before and after values.
    /// </summary>
    internal record struct PerformanceMeasurement(
        int Id, 
        int ParentId, 
        int MeasurementId, 
        int Depth, 
        string Description, 
        int Milliseconds,
        long AllocatedMemoryBefore,
        long AllocatedMemoryAfter,
        long AllocatedMemoryDelta);
    
    internal record struct PerformanceStatistics(
        int NumberOfSamples, 
        int Min, 
        int Max, 
        double Average);

    internal class PerformanceLogFileSession
    {
        public PerformanceLogFileSession(string sessionName, DateTime sessionStartTime)
        {
            SessionName = sessionName;
            SessionStartTime = sessionStartTime;
            Measurements = new List<PerformanceMeasurement>();
        }

        public string SessionName { get; }
        
        public DateTime SessionStartTime { get; }

        public List<PerformanceMeasurement> Measurements { get; }
        
        private bool Equals(PerformanceLogFileSession other)
        {
            // Session names are ignored, so two sessions with different names but the same start
            // time are equal.
            return SessionStartTime.Equals(other.SessionStartTime);
        }

        public override bool Equals(object? other)
        {
            if (other is null) return false;
            if (ReferenceEquals(this, other)) return true;
            if (other.GetType() != GetType()) return false;
            return Equals((PerformanceLogFileSession) other);
        }

        public override int GetHashCode()
        {
            return SessionStartTime.GetHashCode();
        }
        
        public override string ToString()
        {
            // Formats the start time as day, full month name, four-digit year and 24-hour time,
            // using the current culture's month names.
            return $"{SessionName} - {SessionStartTime:dd MMMM yyyy HH:mm:ss}";
        }
    }
}
