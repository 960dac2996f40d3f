using System.Globalization;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Versioning;
using Zenranix.StudioPro.ExtensionsAPI;
using Zenranix.StudioPro.ExtensionsAPI.Services;
using IModelerVersionProvider = Zenranix.Modeler.Utility.Versioning.IModelerVersionProvider;

namespace Zenranix.Modeler.Extensibility.Services
{
    /// <summary>
    /// The IDE's configuration as extensions see it (every extension imports it through
    /// ExtensionBase): its theme, the services environment it targets, its version and its language.
    /// Each read gives the state of that moment.
    /// </summary>
    [Service]
    public class ConfigurationService : IConfigurationService
    {
        private readonly IEnvironmentProvider environmentProvider;
        private readonly IModelerVersionProvider modelerVersionProvider;

        public ConfigurationService(IEnvironmentProvider environmentProvider, IModelerVersionProvider modelerVersionProvider)
        {
            this.environmentProvider = environmentProvider;
            this.modelerVersionProvider = modelerVersionProvider;
        }

        public IConfiguration Configuration => new IdeConfiguration(
            ThemeManager.CurrentTheme == Theme.Dark ? ThemeSupport.Dark : ThemeSupport.Light,
            GetTargetServices(environmentProvider.DtapEnvironment),
            modelerVersionProvider.GetVersion(),
            Localizations.CurrentUICulture);

        /// <summary>
        /// A development build targets no services environment of its own.
        /// </summary>
        private static ServicesEnvironment GetTargetServices(DtapEnvironment environment) => environment switch
        {
            DtapEnvironment.P => ServicesEnvironment.Production,
            DtapEnvironment.A => ServicesEnvironment.Acceptance,
            DtapEnvironment.T => ServicesEnvironment.Test,
            _ => ServicesEnvironment.None
        };

        /// <summary>
        /// The tree holds no range of older app versions apart from the IDE's own version, so the
        /// supported legacy range is that version.
        /// </summary>
        private sealed class IdeConfiguration : IConfiguration
        {
            public IdeConfiguration(ThemeSupport theme, ServicesEnvironment targetServices, string zenranixVersion, CultureInfo currentLanguage)
            {
                Theme = theme;
                TargetServices = targetServices;
                ZenranixVersion = zenranixVersion;
                CurrentLanguage = currentLanguage;
            }

            public ThemeSupport Theme { get; }
            public ServicesEnvironment TargetServices { get; }
            public string ZenranixVersion { get; }
            public string LatestSupportedLegacyZenranixVersion => ZenranixVersion;
            public string EarliestSupportedLegacyZenranixVersion => ZenranixVersion;
            public CultureInfo CurrentLanguage { get; }
        }
    }
}
