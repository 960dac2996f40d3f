/*
 * A service that builds the preferences form on demand. It holds the eight services it receives by
 * injection without using them itself and passes them into a new PreferencesForm on each Create
 * call. Every form therefore shares the same service instances, while no form object is reused.
 */
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Experimental;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.Settings;
using Zenranix.Modeler.VersionControl;

namespace Zenranix.Modeler.Main
{
    [Service(typeof(IPreferencesDialogFactory))]
    internal class PreferencesDialogFactory : IPreferencesDialogFactory
    {
        /// <summary>
        /// These are kept only to be forwarded to PreferencesForm; this class reads none of them
        /// itself.
        /// </summary>
        private readonly IModelerSettingsManager settingsManager;
        private readonly IProjectManager projectManager;
        private readonly IDevSettingsProvider devSettingsProvider;
        private readonly IAnalyticsEventManager analyticsEventManager;
        private readonly IExperimentalOptionsProvider experimentalOptionsProvider;
        private readonly IVersionControlForms versionControlForms;
        private readonly IOptionProvider optionProvider;
        private readonly IMarketRestrictions marketRestrictions;

        public PreferencesDialogFactory(
            IModelerSettingsManager settingsManager,
            IProjectManager projectManager,
            IDevSettingsProvider devSettingsProvider,
            IAnalyticsEventManager analyticsEventManager,
            IExperimentalOptionsProvider experimentalOptionsProvider,
            IVersionControlForms versionControlForms,
            IOptionProvider optionProvider,
            IMarketRestrictions marketRestrictions
        )
        {
            this.settingsManager = settingsManager;
            this.projectManager = projectManager;
            this.devSettingsProvider = devSettingsProvider;
            this.analyticsEventManager = analyticsEventManager;
            this.experimentalOptionsProvider = experimentalOptionsProvider;
            this.versionControlForms = versionControlForms;
            this.optionProvider = optionProvider;
            this.marketRestrictions = marketRestrictions;
        }

        /// <summary>
        /// Each call constructs a new PreferencesForm, and no instance is cached between calls.
        /// </summary>
        public IFormSpec Create()
        {
            return new PreferencesForm(settingsManager, projectManager, devSettingsProvider, analyticsEventManager, experimentalOptionsProvider, versionControlForms, optionProvider, marketRestrictions);
        }
    }
}
