/*
 * Registered as a service that builds one distribution settings part per project settings
 * instance, passing that instance's DistributionSettings together with the injected distribution
 * service, URL resolver and dialogs.
 */
using Zenranix.Common;
using Zenranix.Modeler.Distribution;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Settings.Distribution {
    [Service]
    public class DistributionSettingsUIPartProvider
        : ProjectSettingsUIPartProviderBase {
        private readonly IDistributionService distributionService;
        private readonly IDialogs dialogs;
        private readonly IUrlResolver urlResolver;

        public DistributionSettingsUIPartProvider(IDistributionService distributionService, IDialogs dialogs, IUrlResolver urlResolver) {
            this.distributionService = distributionService;
            this.urlResolver = urlResolver;
            this.dialogs = dialogs;
        }

        /// <summary>
        /// Each call returns a new part, which takes its own snapshot of the settings at that
        /// moment.
        /// </summary>
        public override IProjectSettingsUIPart CreateUIPart(IProjectSettings projectSettings) => new DistributionSettingsUIPart(projectSettings.DistributionSettings, distributionService, urlResolver, dialogs);
    }
}
