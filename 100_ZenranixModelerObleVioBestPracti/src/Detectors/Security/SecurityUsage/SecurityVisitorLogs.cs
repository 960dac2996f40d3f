/*
 * A process-wide static log that builds one entry line by line and stores it when
 * FinishCurrentEntry is called. Both writing methods do nothing unless dev mode was enabled when
 * the class was initialized.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Security.SecurityUsage
{
    public static class SecurityVisitorLogs
    {
        private static List<string> Logs { get; } = [];

        private static string Current { get; set; } = "";

        /// <summary>
        /// Read once when the class is initialized, so a later change to the dev setting has no
        /// effect here.
        /// </summary>
        private static bool IsDevModeEnabled { get; } = ServiceLocator.ObsoleteResolve<IDevSettingsProvider>().IsDevModeEnabled;

        /// <summary>
        /// Clears both the stored entries and the partial entry, even when dev mode is off.
        /// </summary>
        public static void Reset()
        {
            Logs.Clear();
            Current = "";
        }
        
        public static void AddToCurrentEntry(string message)
        {
            if (!IsDevModeEnabled) return;
            
            Current = Current + message + "\n";
        }
        
        public static void FinishCurrentEntry()
        {
            if (!IsDevModeEnabled) return;
            
            Logs.Add(Current);
            Current = "";
        }
        
        /// <summary>
        /// Returns the live list, not a copy, so a later Reset also empties what the caller holds.
        /// </summary>
        public static List<string> GetLogs()
        {
            return Logs;
        }
    }
}
