/*
 * Decides which version control systems may be used for private version control and whether that
 * feature is switched on. The supported systems come from the version control manager and are
 * filtered by their private flag. The enable check combines modeler settings with a command-line
 * option.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.VersionControl
{
    [Service]
    internal class PrivateVersionControlManager : IPrivateVersionControlManager
    {
        private readonly IVersionControlManager versionControlManager;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IOptionProvider optionProvider;

        public PrivateVersionControlManager(IVersionControlManager versionControlManager, IModelerSettingsManager modelerSettingsManager,
            IOptionProvider optionProvider) {
            this.versionControlManager = versionControlManager;
            this.modelerSettingsManager = modelerSettingsManager;
            this.optionProvider = optionProvider;
        }

        public IReadOnlyList<VersionControlSystem> GetSupportedPrivateVersionControlSystems(out VersionControlSystem defaultPrivateVersionControlSystem) {
            defaultPrivateVersionControlSystem = VersionControlSystem.Subversion;

            var versionControlSystems = versionControlManager.GetSupportedVersionControlSystems();
            var supportedPrivateVersionControlSystems = versionControlSystems
                .Where(ss => ss.IsPrivateEnabled)
                .Select(ss => ss.System)
                .ToList();

            // If exactly one system is private-enabled, it becomes the default. Otherwise the
            // default is the system flagged IsDefault among all supported systems. For example,
            // with Git and Subversion both enabled, the flagged one wins, even if private use is
            // off for it.
            defaultPrivateVersionControlSystem = supportedPrivateVersionControlSystems.Count == 1
                ? supportedPrivateVersionControlSystems.Single()
                : versionControlSystems.FirstOrDefault(ss => ss.IsDefault).System;

            return supportedPrivateVersionControlSystems;
        }

        public bool IsPrivateVersionControlEnabled() {
            // The general setting alone turns the feature on; the Git-specific setting counts only
            // when the Git support option was specified.
            return modelerSettingsManager.Settings.EnablePrivateVersionControl || (optionProvider.Options.IsOptionSpecified<GitSupportOption>() &&
                modelerSettingsManager.Settings.EnableGitPrivateVersionControl);
        }
    }
}
