/*
 * Defines the project settings document as a container of pluggable parts, plus the services that
 * create, initialize and edit it. ProjectSettings keeps its parts in an undo-aware list. When none
 * are supplied, the list is built from every registered part provider, and typed accessors pick a
 * part by interface. ProjectSettingsPlugin sets the optimistic-locking runtime option on new
 * projects from the option provider. ProjectSettingsType creates the document and opens it in a
 * modal properties editor assembled from registered UI part providers.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Common.Editors;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Settings
{
    [ModelClass("Settings", "ProjectSettings", SdkName = "Settings$ProjectSettings")]
    public sealed class ProjectSettings : ProjectDocument, IProjectSettings, IDocument, IStorageUnit, IStorageObject, IDocumentObject, IUndoManagerProvider, IHelpPageNameProvider, IHasContext, ModelSDK.Structures.IElement
    {
        /// <summary>
        /// Wrapped in an UndoAwareList with this document as owner; it backs the persisted
        /// SettingsParts property.
        /// </summary>
        private readonly UndoAwareList<IProjectSettingsPart> settingsParts;

        public ProjectSettings(IProject container, IList<IProjectSettingsPart> settingsParts)
            : base(container)
        {
            // A null list means a fresh document, so one part is created per registered provider,
            // in provider order, each given this object as container. The settingsParts field is
            // still unassigned at that moment, so CreatePart must not read SettingsParts.
            if (settingsParts == null)
            {
                settingsParts = (from p in ProjectSettingsPartProviderRegistry.Instance.Providers
                                 select p.CreatePart(this)).ToList();
            }
            this.settingsParts = new UndoAwareList<IProjectSettingsPart>(this, settingsParts);
        }

        public ProjectSettings(IProject container)
            : this(container, null)
        {
        }

        /// <summary>
        /// Returns the first part implementing T; First throws InvalidOperationException when none
        /// does, so each typed property here requires its part to exist.
        /// </summary>
        public T GetPart<T>() where T : IProjectSettingsPart
        {
            return SettingsParts.OfType<T>().First();
        }

        public IConfigurationSettings ConfigurationSettings
        {
            get
            {
                return GetPart<IConfigurationSettings>();
            }
        }

        public IRuntimeSettings RuntimeSettings
        {
            get
            {
                return GetPart<IRuntimeSettings>();
            }
        }

        public IModelerProjectSettings ModelerProjectSettings
        {
            get
            {
                return GetPart<IModelerProjectSettings>();
            }
        }

        public ILanguageSettings LanguageSettings
        {
            get
            {
                return GetPart<ILanguageSettings>();
            }
        }

        public ICertificateSettings CertificateSettings
        {
            get
            {
                return GetPart<ICertificateSettings>();
            }
        }

        /// <summary>
        /// Like GetPart, but returns null instead of throwing when the part is absent.
        /// </summary>
        public T FindPart<T>() where T : IProjectSettingsPart
        {
            return SettingsParts.OfType<T>().FirstOrDefault();
        }

        public IJarDeploymentSettings JarDeploymentSettings => GetPart<IJarDeploymentSettings>();

        public IDistributionSettings DistributionSettings => GetPart<IDistributionSettings>();

        public WebUI.IWebUISettings WebUISettings => GetPart<WebUI.IWebUISettings>();

        /// <summary>
        /// Persisted as content; every typed accessor in this class searches this list by interface
        /// type.
        /// </summary>
        [ModelProperty("Settings", RetentionType.Content, SdkName = "settingsParts")]
        public IList<IProjectSettingsPart> SettingsParts
        {
            get
            {
                return settingsParts;
            }
        }

        public override string GetHelpPageName()
        {
            return "project-settings";
        }
    }
    [ModelClass("Settings", "ProjectSettingsPart", SdkName = "Settings$ProjectSettingsPart")]
    public abstract class ProjectSettingsPart : DocumentObject<IProjectSettings>, IProjectSettingsPart, IDocumentObject<IProjectSettings>, IDocumentObject, IUndoManagerProvider, IStorageObject, IHelpPageNameProvider, IHasContext, ModelSDK.Structures.IElement, ModelSDK.Structures.IElement<IProjectSettings>
    {
        protected ProjectSettingsPart(IProjectSettings container)
            : base(container)
        {
        }
    }

    [Service]
    internal class ProjectSettingsPartProviderRegistry : PluginBase<ProjectSettingsPartProviderRegistry>
    {
        /// <summary>
        /// Providers are injected; their enumeration order becomes the order of parts in newly
        /// created settings documents.
        /// </summary>
        public ProjectSettingsPartProviderRegistry(IEnumerable<IProjectSettingsPartProvider> providers)
        {
            Providers = providers;
        }

        public IEnumerable<IProjectSettingsPartProvider> Providers { get; }
    }
    [Service]
    internal class ProjectSettingsPlugin : PluginBase<ProjectSettingsPlugin>
    {
        private readonly IProjectManager projectManager;

        private readonly IOptionProvider optionProvider;

        public ProjectSettingsPlugin(IProjectManager projectManager, IOptionProvider optionProvider)
        {
            this.projectManager = projectManager;
            this.optionProvider = optionProvider;
        }

        /// <summary>
        /// ProjectCreated always updates the setting, while ProjectOpened does so only when
        /// isNewProject is true. A new project can pass through both, and each pass recomputes the
        /// value from the options.
        /// </summary>
        public override void Init()
        {
            base.Init();
            projectManager.ProjectCreated += delegate (object sender, ProjectCreatedEventArgs e)
            {
                UpdateDataStorageSettings(e.Project);
            };
            projectManager.ProjectOpened += OnProjectOpened;
        }

        private void OnProjectOpened(IProject project, bool isNewProject)
        {
            if (isNewProject)
            {
                UpdateDataStorageSettings(project);
            }
        }

        private void UpdateDataStorageSettings(IProject project)
        {
            // True only when the EnableDataStorageOptimisticLockingSetting option is specified;
            // otherwise false is written, replacing whatever the new project held.
            bool enableDataStorageOptimisticLocking = optionProvider.Options.IsOptionSpecified<Zenranix.Modeler.Settings.Runtime.EnableDataStorageOptimisticLockingSetting>();
            project.Settings.RuntimeSettings.EnableDataStorageOptimisticLocking = enableDataStorageOptimisticLocking;
        }
    }

    [Service]
    internal class ProjectSettingsType : ProjectDocumentType<ProjectSettings>, IDocumentTypeView
    {
        public override ProjectDocument CreateDocument(IProject project)
        {
            return new ProjectSettings(project);
        }

        public override float Weight
        {
            get
            {
                return 1f;
            }
        }

        public override Zenranix.Modeler.Internationalization.LocalizableString Name
        {
            get
            {
                return "Settings";
            }
        }

        public Image Icon
        {
            get
            {
                return Icons.Settings;
            }
        }

        public Eto.Drawing.Image EtoIcon
        {
            get
            {
                return EtoIcons.Settings;
            }
        }

        public override bool HasUserInterfaceTexts
        {
            get
            {
                return false;
            }
        }

        public bool HasModalEditor
        {
            get
            {
                return true;
            }
        }

        public void Edit(IDocument document, FocusInfo focusInfo, bool isNew = false)
        {
            // The editor is built through a factory lambda, so it is created only when the GUI
            // invokes it; the cast throws if a document of another type is passed.
            ModelerGui.Instance.EditDocument(document, () => CreateEditor((ProjectSettings)document), focusInfo);
        }

        protected Control CreateEditor(ProjectSettings projectSettings)
        {
            // The properties spec combines these UI part providers with this document to fill the
            // editor's tabs.
            IEnumerable<IProjectSettingsUIPartProvider> providers = ProjectSettingsUIPartProviderRegistry.Instance.Providers;
            ProjectSettingsProperties spec = new ProjectSettingsProperties(projectSettings, providers);
            // The 640 width is scaled to the screen DPI through DpiAware.
            return new ModalPropertiesEditorControl(projectSettings, spec)
            {
                Width = 640.DpiAware()
            };
        }
    }
}
