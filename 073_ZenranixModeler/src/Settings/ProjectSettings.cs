/*
 * Top-level project settings document that keeps an undo-aware list of settings parts and exposes
 * typed accessors that find a part by interface. The public constructor replaces the list contents
 * inside one UndoManager.JustDo call. It uses the given parts, or, when these are null, one part
 * created by each provider in ProjectSettingsPartProviderRegistry. GetPart throws when no part of
 * the requested type exists, while FindPart returns null. ProjectSettingsPart is the shared base
 * class for parts, and the registry is a plugin that holds the injected providers.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Presentation;
using Zenranix.Common.Util;
using Zenranix.Common;

namespace Zenranix.Modeler.Settings
{
    [ModelClass("Settings", "ProjectSettings", SdkName = "Settings$ProjectSettings")]
    public sealed class ProjectSettings : ProjectDocument, IProjectSettings
    {
        private readonly UndoAwareList<IProjectSettingsPart> settingsParts;

        public ProjectSettings(IProject container, IList<IProjectSettingsPart> settingsParts) : this(container)
        {
            // The clear and the refill run together inside one JustDo call on this document.
            UndoManager.JustDo(this, () =>
            {
                this.SettingsParts.Clear();
                // When settingsParts is null, each registered provider creates one part for this
                // document, and the list is materialized before AddRange.
                this.SettingsParts.AddRange(settingsParts ?? ServiceLocator.ObsoleteResolve<ProjectSettingsPartProviderRegistry>().Providers.Select(p => p.CreatePart(this)).ToList());
            });
        }

        public T GetPart<T>() where T : IProjectSettingsPart
        {
            // First throws when no part implements T. When several parts do, the earliest one in
            // the list wins.
            return SettingsParts.OfType<T>().First();
        }

        [CanBeNull]
        public T FindPart<T>() where T : IProjectSettingsPart
        {
            return SettingsParts.OfType<T>().FirstOrDefault();
        }

        [ModelProperty("Settings", SdkName = "settingsParts")]
        public IList<IProjectSettingsPart> SettingsParts => settingsParts;

        /// <summary>
        /// Each accessor scans the part list on every read and throws like GetPart when the part is
        /// absent.
        /// </summary>
        public IConfigurationSettings ConfigurationSettings => GetPart<IConfigurationSettings>();

        public IRuntimeSettings RuntimeSettings => GetPart<IRuntimeSettings>();

        public IModelerProjectSettings ModelerProjectSettings => GetPart<IModelerProjectSettings>();

        public ILanguageSettings LanguageSettings => GetPart<ILanguageSettings>();

        public ICertificateSettings CertificateSettings => GetPart<ICertificateSettings>();

        public IJarDeploymentSettings JarDeploymentSettings => GetPart<IJarDeploymentSettings>();

        public IDistributionSettings DistributionSettings => GetPart<IDistributionSettings>();

        public WebUI.IWebUISettings WebUISettings => GetPart<WebUI.IWebUISettings>();

        /// <summary>
        /// Only creates the empty list. The public constructor fills it.
        /// </summary>
        private ProjectSettings(IProject container) : base(container)
        {
            this.settingsParts = new UndoAwareList<IProjectSettingsPart>(this);
        }

        public override string GetHelpPageName()
        {
            return "project-settings";
        }
    }

    [ModelClass("Settings", "ProjectSettingsPart", SdkName = "Settings$ProjectSettingsPart")]
    public abstract class ProjectSettingsPart : DocumentObject<IProjectSettings>, IProjectSettingsPart
    {
        protected ProjectSettingsPart(IProjectSettings container) : base(container)
        {
        }
    }

    [Service]
    internal class ProjectSettingsPartProviderRegistry : PluginBase<ProjectSettingsPartProviderRegistry>
    {
        public ProjectSettingsPartProviderRegistry(IEnumerable<IProjectSettingsPartProvider> providers)
        {
            // Kept as injected and enumerated anew each time ProjectSettings builds its default
            // parts.
            Providers = providers;
        }

        public IEnumerable<IProjectSettingsPartProvider> Providers { get; }
    }
}
