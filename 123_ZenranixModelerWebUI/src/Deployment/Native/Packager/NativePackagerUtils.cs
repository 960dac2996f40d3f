/*
 * Shared markers and helpers that classify packager output lines. The bundle markers are plain
 * substrings that BundlingPackager finds in log text. Serve events arrive as JSON lines that start
 * with a fixed tag; their "event" value is one of the ServeEvents names, and error events also
 * carry "name" and "message".
 */
using Newtonsoft.Json;
using System;
using System.IO;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.WebUI.Deployment.Native.Packager
{
    internal static class NativePackagerUtils
    {
        internal const string EVENT_KEY = "event";
        internal const string ERROR_NAME_KEY = "name";
        internal const string ERROR_MESSAGE_KEY = "message";
        private const string PACKAGER_MX_MESSAGE_TAG = "MxTerminalReporter:";

        /// <summary>
        /// Builds the path of the reporter script inside the given node directory.
        /// </summary>
        internal static string MxTerminalReporterPath(string nodeDirectory)
        {
            return Path.Combine(nodeDirectory, "MxTerminalReporter.js");
        }

        internal static class BundleEvents
        {
            internal const string BUNDLE_BUILD_STARTED = "Welcome to Metro!";
            internal const string BUNDLE_DONE_SUCCESSFULLY = "Done copying assets";
        }

        internal static class ServeEvents
        {
            internal const string INITIALIZE_STARTED = "initialize_started";
            internal const string INITIALIZE_FAILED_ERROR = "initialize_failed";
            internal const string BUNDLE_BUILD_STARTED = "bundle_build_started";
            internal const string BUNDLE_BUILD_DONE = "bundle_build_done";
            internal const string BUNDLING_ERROR = "bundling_error";
            internal const string GLOBAL_CACHE_ERROR = "global_cache_error";
            internal const string HMR_CLIENT_ERROR = "hmr_client_error";
            internal const string TRANSFORMER_LOAD_FAILED_ERROR = "transformer_load_failed";
        }

        /// <summary>
        /// Null or empty lines are never serve events, and the tag must be at the very start of the
        /// line.
        /// </summary>
        internal static bool IsServeEvent([CanBeNull] string logLine)
        {
            return !string.IsNullOrEmpty(logLine) && logLine.StartsWith(PACKAGER_MX_MESSAGE_TAG);
        }

        /// <summary>
        /// Removes every occurrence of the tag and trims. For example, "MxTerminalReporter:
        /// {\"event\":\"bundle_build_done\"}" becomes "{\"event\":\"bundle_build_done\"}".
        /// </summary>
        internal static string ExtractServeEventJson(string eventString)
        {
            return eventString.Replace(PACKAGER_MX_MESSAGE_TAG, "").Trim();
        }

        /// <summary>
        /// Case-insensitive search for "error:". This also matches text such as "SyntaxError:". One
        /// exact watchman synchronization message is excluded, and null or empty input is never an
        /// error.
        /// </summary>
        internal static bool DetectError([CanBeNull] string logLine)
        {
            return !string.IsNullOrEmpty(logLine) &&
                   logLine.ContainsIgnoreCase("error:") &&
                   !logLine.ContainsIgnoreCase("Watchman error: query failed: synchronization failed: root dir was removed or is inaccessible");
        }
    }
}
