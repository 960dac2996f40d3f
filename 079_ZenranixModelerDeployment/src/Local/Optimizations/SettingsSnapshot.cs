/*
 * Tracks the JDK location configured for the project's Java version, treating a change between
 * snapshot and calculation as grounds to rebuild the jar and refuse updating the running project.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Deployment.Local.Optimizations
{
    [Service]
    internal class SettingsSnapshot : ISnapshot
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        private readonly IModelerSettingsManager modelerSettingsManager;
        /// <summary>
        /// Location recorded at TakeSnapshot; null means no baseline, so a configured null location
        /// also makes CalculateChanges fail.
        /// </summary>
        private string jdkLocation;
        private bool jdkLocationChanged;

        public SettingsSnapshot([NotNull] IModelerSettingsManager modelerSettingsManager)
        {
            this.modelerSettingsManager = modelerSettingsManager ?? throw new ArgumentNullException(nameof(modelerSettingsManager));
        }

        public bool TakeSnapshot(IProject project, IProgressInfo progressInfo = null)
        {
            // Uses the project's current Java version, so if the version changes before
            // CalculateChanges, locations of two different versions are compared.
            jdkLocation = modelerSettingsManager.Settings.JdkLocations[project.Settings.RuntimeSettings.JavaVersion];
            return true;
        }

        public void Reset()
        {
            jdkLocation = null;
            jdkLocationChanged = false;
        }

        public bool CalculateChanges(IProject project, IProgressInfo progressInfo = null)
        {
            if (jdkLocation == null)
            {
                logger.Debug("Cannot calculate changes, because jdkLocation is not set");
                return false;
            }
            
            var currentJdkLocation = modelerSettingsManager.Settings.JdkLocations[project.Settings.RuntimeSettings.JavaVersion];
            // Plain string comparison, so paths that differ only in spelling count as a change.
            this.jdkLocationChanged = jdkLocation != currentJdkLocation;
            return true;
        }

        public bool CanUpdateRunningProject(IProject project)
        {
            if (jdkLocationChanged)
            {
                logger.Debug($"Cannot update running project, because JDK location changed");
                return false;
            }

            return true;
        }

        public bool IsProjectJarUpToDate(IProject project)
        {
            return !jdkLocationChanged;
        }
    }
}
