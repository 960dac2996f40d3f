/*
 * Reports the Java home and executable paths from the current modeler settings and keeps the
 * process runner's allowed paths matched to the configured Java home. The constructor registers
 * the current Java home, and each SettingsSaved event removes the previously registered directory
 * before registering the current one. Both path properties read the settings on every access.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Processes;

namespace Zenranix.Modeler.Deployment
{
    [Service]
    internal class JavaLocationProvider : IJavaLocationProvider
    {
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IProcessRunner processRunner;

        /// <summary>
        /// Last directory passed to AddAllowedPath, remembered so it can be removed after the
        /// settings change.
        /// </summary>
        private string currentJavaHomeDir;

        public JavaLocationProvider([NotNull] IModelerSettingsManager modelerSettingsManager, [NotNull] IProcessRunner processRunner)
        {
            this.modelerSettingsManager = modelerSettingsManager ?? throw new ArgumentNullException(nameof(modelerSettingsManager));
            this.processRunner = processRunner ?? throw new ArgumentNullException(nameof(processRunner));

            InitializeProccessRunner();

            modelerSettingsManager.SettingsSaved += OnModelerSettingsChanged;
        }

        public string JavaHomeDir => Locations.GetJavaHomeDir(modelerSettingsManager.Settings);

        public string JavaExePath => Locations.GetJavaExePath(modelerSettingsManager.Settings);

        private void OnModelerSettingsChanged()
        {
            if (!string.IsNullOrEmpty(currentJavaHomeDir))
            {
                processRunner.RemoveAllowedPath(currentJavaHomeDir);
            }

            InitializeProccessRunner();
        }

        private void InitializeProccessRunner()
        {
            // An empty or missing JDK setting registers nothing.
            if (!string.IsNullOrEmpty(JavaHomeDir))
            {
                this.currentJavaHomeDir = JavaHomeDir;
                processRunner.AddAllowedPath(JavaHomeDir);
            }
        }
    }
}
