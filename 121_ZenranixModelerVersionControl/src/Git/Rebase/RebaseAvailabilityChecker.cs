/*
 * Reports whether the configured git command-line client supports rebase, caching the answer and
 * clearing it when saved settings change the client path.
 */
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl;

namespace Zenranix.Modeler.VersionControl.Git.Rebase
{
    [Service]
    internal class RebaseAvailabilityChecker : IRebaseAvailabilityChecker
    {
        private readonly IGitCommandLineClientFactory cmdClientFactory;
        private readonly IModelerSettingsManager modelerSettingsManager;

        private string gitClientPath;
        private bool? isAvailable;

        public RebaseAvailabilityChecker(IGitCommandLineClientFactory cmdClientFactory,
            IModelerSettingsManager modelerSettingsManager)
        {
            this.cmdClientFactory = cmdClientFactory;
            this.modelerSettingsManager = modelerSettingsManager;
            // The path is captured at construction so the settings-saved handler can tell a real
            // path change from any other save; only a changed path clears the cached answer,
            // forcing a new probe on the next read.
            gitClientPath = this.modelerSettingsManager.Settings.GitCommandLinePath;
            this.modelerSettingsManager.SettingsSaved += () =>
            {
                if (gitClientPath == modelerSettingsManager.Settings.GitCommandLinePath)
                {
                    return;
                }

                gitClientPath = modelerSettingsManager.Settings.GitCommandLinePath;
                isAvailable = null;
            };
        }

        public bool IsAvailable
        {
            get
            {
                if (isAvailable.HasValue)
                {
                    return isAvailable.Value;
                }

                // If the client cannot be created the cache stays null and false is returned, so
                // the next read tries again rather than remembering the failure.
                var createClientResult = cmdClientFactory.TryCreate();
                if (createClientResult.IsOk)
                {
                    isAvailable = createClientResult.OkValue.IsRebaseSupported();
                }

                return isAvailable.GetValueOrDefault();
            }
        }
    }
}
