/*
 * Wraps an Msd, which holds service metadata, a domain model and WSDL text, as a named project
 * document whose stored properties read and write the Msd directly, while the parsed
 * WsdlDescription is kept on its own. Actions are rebuilt from the metadata's microflows and
 * matched by name to microflows in an implementation module. That module is found in the project
 * by this document's name, or built by ConnectorModuleBuilder when none exists. Changing the WSDL
 * description, the location constant settings or the name removes the module, so the next read of
 * ImplementationModule builds a fresh one. ConsumedAppServiceNode shows the service in the project
 * explorer.
 */
using Zenranix.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.AppServices
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Constants;
    using Zenranix.Modeler.Core;
    using Zenranix.Modeler.DockControls;
    using Zenranix.Modeler.Integration.WebServices;
    using Zenranix.Modeler.Microflows;
    using Zenranix.Modeler.Projects;
    using Zenranix.Modeler.Projects.ProjectExplorers;
    using Zenranix.Modeler.Storage;
    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.Utility.Forms;

    [ModelClass("Projects", "ImportedComponent")]
    public class ConsumedAppService : NamedDocument, IConsumedAppService, ICustomPropertiesProvider, IFromAppstore, IHasContext, Zenranix.Modeler.Utility.Images.IDynamicImageProvider, IHasUsages, IFileSystemResource
    {
        /// <summary>
        /// Both location fields are UndoAware, and their setters change them through UndoManager.Do
        /// so edits can be undone.
        /// </summary>
        private readonly UndoAware<ConstantIdentifier> _locationConstant;
        private readonly UndoAware<bool> _useLocationConstant;
        private WsdlDescription wsdlDescription;
        /// <summary>
        /// Set the first time HeaderAuthentication is read, after which the cached
        /// _headerAuthentication is returned.
        /// </summary>
        private bool authenticationDetermined;
        private HeaderAuthentication _headerAuthentication;

        /// <summary>
        /// The chained constructor first installs a placeholder Msd(0), which is replaced here.
        /// Assigning WsdlDescription removes any module with this name, so BuildActions then reads
        /// a newly built implementation module.
        /// </summary>
        public ConsumedAppService(IFolder container, Msd msd, string name)
            : this(container, name)
        {
            Msd = msd;
            WsdlDescription = WsdlDescription.FromWsdl(Msd.WsdlString, ModelerCore.Instance.Project);
            BuildActions();
            IntegrationPlugin.RegisterActions();
        }

        /// <summary>
        /// Invoked implicitly rather than from code here; the document starts with an empty name.
        /// </summary>
        [UsedImplicitly]
        protected ConsumedAppService(IFolder container)
            : this(container, string.Empty)
        {
        }

        public ConsumedAppService(IFolder container, string name)
            : base(container, name)
        {
            // Defaults are no location constant, and an empty action list until BuildActions or
            // storage fills it.
            _useLocationConstant = new UndoAware<bool>(this, false);
            _locationConstant = new UndoAware<ConstantIdentifier>(this, null);
            StorageActions = new List<AppServiceAction>();
            // Placeholder so the Msd-backed properties have an object to write into before a real
            // Msd is assigned.
            Msd = new Msd(0);
        }

        [ModelProperty("FromAppStore")]
        public bool FromAppStore
        {
            get;
            set;
        }

        [ModelProperty("AppStoreGuid")]
        public string AppStoreGuid { get; set; }

        [ModelProperty("AppStoreVersionGuid")]
        public string AppStoreVersionGuid { get; set; }

        [ModelProperty("AppStoreVersion")]
        public string AppStoreVersion { get; set; }

        public Msd Msd { get; private set; }

        [ModelProperty("MsdVersion")]
        public int MsdVersion { get { return Msd.Version; } set { Msd.Version = value; } }

        /// <summary>
        /// The setter parses the JSON into MsdMetadata, so the stored text goes through that parser
        /// rather than being kept verbatim.
        /// </summary>
        [ModelProperty("MciFile")]
        public string MetadataAsJsonString { get { return Msd.MetadataAsJsonString; } set { Msd.Metadata = MsdMetadata.FromJsonString(value); } }

        [ModelProperty("DomainModelJsonString")]
        public string DomainModelAsJsonString { get { return Msd.DomainModelAsJsonString; } set { Msd.DomainModel = MsdDomainModel.FromJsonString(value); } }

        [ModelProperty("WsdlFile")]
        public string WsdlString
        {
            get
            {
                return Msd.WsdlString;
            }
            set
            {
                Msd.WsdlString = value;
            }
        }

        [ModelProperty("WsdlDescription", RetentionType.ForCopy)]
        public WsdlDescription WsdlDescription
        {
            get { return wsdlDescription; }
            // Every assignment, including one made while loading, drops the implementation module.
            set { wsdlDescription = value; RemoveImplementationModule(); }
        }

        /// <summary>
        /// Read from the metadata, unlike MsdVersion, which reads and writes Msd.Version.
        /// </summary>
        public int Version { get { return Msd.Metadata.Version; } }

        [ModelProperty("UseLocationConstant", RetentionType.ForCopy)]
        public bool UseLocationConstant
        {
            get
            {
                return _useLocationConstant.Value;
            }
            set
            {
                UndoManager.Do(this, "use location constant", () => _useLocationConstant.Value = value);
                // Module removal runs outside the undo action, so undoing restores the flag but
                // not the removed module.
                RemoveImplementationModule();
            }
        }

        [ModelProperty("LocationConstant", RetentionType.ForCopy)]
        public ConstantIdentifier LocationConstantId
        {
            get
            {
                return _locationConstant.Value;
            }
            set
            {
                UndoManager.Do(this, "set location constant", () => _locationConstant.Value = value);
                RemoveImplementationModule();
            }
        }

        [ModelProperty("Actions", RetentionType.ForCopy)]
        protected List<AppServiceAction> StorageActions { get; set; }

        /// <summary>
        /// Exposes the same stored list, typed as the interface.
        /// </summary>
        public IEnumerable<IAppServiceAction> Actions { get { return StorageActions; } }

        public void AddActions(AppServiceAction appServiceAction)
        {
            StorageActions.Add(appServiceAction);
        }

        /// <summary>
        /// Replaces StorageActions with one action per metadata microflow, discarding earlier
        /// actions. Reading ImplementationModule may build the module if it is missing.
        /// </summary>
        public void BuildActions()
        {
            var newAppServiceActions = new List<AppServiceAction>();
            var existingMicroflows = ImplementationModule.GetDocuments<Microflow>(false).ToList();

            foreach (var msdMicroflow in Msd.Metadata.Microflows)
            {
                // Exact name match; when no microflow has this name the action is still created
                // with a null microflow.
                var microflow = existingMicroflows.FirstOrDefault(m => m.Name == msdMicroflow.Name);
                var appServiceAction = new AppServiceAction(this, msdMicroflow.Name, microflow)
                {
                    ImageString = msdMicroflow.ImageBase64,
                    Caption = !String.IsNullOrEmpty(msdMicroflow.Caption) ? msdMicroflow.Caption : StringUtil.DeCamelCase(msdMicroflow.Name),
                    Description = !String.IsNullOrEmpty(msdMicroflow.Description) ? msdMicroflow.Description : "(no description)"
                };

                // The ID is built from this document's ID and the action name with a fixed suffix.
                appServiceAction.ID = GuidUtil.Create(ID, appServiceAction.Name + "ActionID");
                newAppServiceActions.Add(appServiceAction);
            }

            StorageActions = newAppServiceActions;
        }
        /// <summary>
        /// Uses the first service only; LINQ First throws when the WSDL describes no services.
        /// </summary>
        public string Location { get { return WsdlDescription.Services.First().Location; } }

        public string Caption
        {
            get
            {
                string caption = Msd.Metadata.Caption;
                if (string.IsNullOrEmpty(caption))
                {
                    caption = StringUtil.DeCamelCase(Msd.Metadata.Name);
                }
                return caption;
            }
        }

        public Image Image
        {
            get
            {
                // Falls back to the built-in box_share image when the Base64 text yields no image.
                var image = Images.ImageUtil.FromBase64String(Msd.Metadata.ImageBase64);
                if (image == null)
                {
                    image = Resources.box_share;
                }
                return image;
            }
        }

        public string Description
        {
            get
            {
                string description = Msd.Metadata.Description;
                if (string.IsNullOrEmpty(description))
                {
                    description = "(no description)";
                }
                return description;
            }
        }

        public HeaderAuthentication HeaderAuthentication {
            get
            {
                if (!authenticationDetermined)
                {
                    _headerAuthentication = DetermineAuthentication();
                    authenticationDetermined = true;
                }
                return _headerAuthentication;
            }
        }

        public Identifier<IConsumedAppService> TypedIdentifier
        {
            get
            {
                // Combines the containing module's identifier with this document's name, so
                // renaming changes the identifier.
                return new ConsumedAppServiceIdentifier(GetModule().Identifier, Name);
            }
        }

        public override Identifier Identifier
        {
            get
            {
                return TypedIdentifier;
            }
        }

        /// <summary>
        /// A value in the metadata that Enum.TryParse accepts wins. Only an empty value falls back
        /// to the WSDL. For example, "UsernamePassword" is returned as is, an empty value with an
        /// "authentication" request header gives UsernamePassword, and a non-empty unparseable
        /// value gives None.
        /// </summary>
        private HeaderAuthentication DetermineAuthentication()
        {
            HeaderAuthentication value;
            if (Enum.TryParse(Msd.Metadata.HeaderAuthentication, out value))
            {
                return value;
            }

            // Backward compatible: because we discovered this late, only reading when not defined in MCI and determining from WSDL.

            if (String.IsNullOrEmpty(Msd.Metadata.HeaderAuthentication))
            {
                IEnumerable<OperationInfo> operations = WsdlDescription.Services.SelectMany(s => s.Operations);

                // Checks every operation of every service; one matching request header is enough.
                var anyOff = operations.Any(o => o.RequestHeaderElement != null && o.RequestHeaderElement.LocalName == "authentication");
                if (anyOff)
                {
                    return HeaderAuthentication.UsernamePassword;
                }
            }

            return HeaderAuthentication.None;
        }

        public override bool Rename(ActionMode mode, string newName)
        {
            // Runs before the base rename, while the module can still be found under the old name.
            // The later RemoveImplementationModule looks it up under the new name and drops it.
            ImplementationModule.Rename(mode, newName);
            var result = base.Rename(mode, newName);
            RemoveImplementationModule();
            return result;
        }

        /// <summary>
        /// A null project is tolerated, and nothing is removed or raised.
        /// </summary>
        public void RemoveImplementationModule()
        {
            IProject project = GetProject();
            IModule module = GetImplementationModule(project);

            if (module != null)
            {
                project.RemoveExternalModule(module);
            }

            if (project != null)
            {
                // Raised even when no module was found.
                project.RaiseStructureChanged();
            }
        }

        private IModule GetImplementationModule(IProject project)
        {
            if (project == null)
            {
                return null;
            }

            var allModules = project.GetModules(ModuleCategory.SupportingFunctionFiles);
            // With experimental features on, the experimental category replaces the
            // supporting-function-files list rather than adding to it.
            if (ModelerGui.Instance != null && ModelerGui.Instance.IncludeExperimentalFeatures){
                allModules = project.GetModules(ModuleCategory.Experimental);
            }
            return allModules.FirstOrDefault(m => m.Name == Name);
        }

        public IModule ImplementationModule { get { return SetImplementationModule(GetProject()); } }

        /// <summary>
        /// Returns the existing module when there is one. Otherwise ConnectorModuleBuilder creates
        /// one from this service.
        /// </summary>
        public IModule SetImplementationModule(IProject project)
        {
            // Do we have an implementation module for this app service?

            IModule existingModule = GetImplementationModule(project);

            if (existingModule != null)
            {
                return existingModule;
            }

            ConnectorModuleBuilder newModuleBuilder = new ConnectorModuleBuilder(this);

            return newModuleBuilder.CreateConnectorModule(project);
        }

        public override void Check(Problems problems)
        {
            base.Check(problems);
            
            // Flags only Custom; None and UsernamePassword pass.
            if (HeaderAuthentication == HeaderAuthentication.Custom){
                problems.AddError("Custom authentication is no longer supported for App Services. Please download a newer version.").At(this);
            }

            // The constant's type is checked whenever one is set, even if UseLocationConstant is
            // false.
            if (LocationConstantId == null)
            {
                return;
            }

            var locationConstant = LocationConstantId.Resolve(this);

            // The error is attached to both the constant and this document.
            if (locationConstant.DataType.Kind != DataTypeKind.String)
            {
                problems.
                    AddError("{0}, which is used for the location of {1}, is not of type String.", Zenranix.Modeler.Utility.Description.TypeAndName(locationConstant, false, true), Zenranix.Modeler.Utility.Description.TypeAndName(this, true, true)).
                    At(locationConstant).
                    At(this);
            }
        }
        
        public ICustomTypeDescriptor GetCustomProperties()
        {
            return PropertiesControl.GetCustomTypeDescriptor(new ConsumedAppServiceSpec(this), this);
        }
        
        void IHasUsages.CollectUsages(AddUsageCallback usages)
        {
            // Unlike Check, usages are reported only when the constant is actually in use.
            if (UseLocationConstant)
            {
                usages(this, LocationConstantId, "");
            }
        }

        public override string GetHelpPageName()
        {
            return "Consumed+App+Services";
        }

        public bool UpdateFileSystemForMove(ActionMode mode, IModule oldContainer, string oldName, IModule newContainer, string newName)
        {
            // Uses GetImplementationModule rather than ImplementationModule, so file-system
            // updates never build a module. A move reports false when there is no module to
            // update.
            var fileSystemResource = GetImplementationModule(GetProject()) as IFileSystemResource;
            return fileSystemResource != null ? fileSystemResource.UpdateFileSystemForMove(mode, oldContainer, oldName, newContainer, newName) : false;
        }

        public void UpdateFileSystemForDelete()
        {
            var fileSystemResource = GetImplementationModule(GetProject()) as IFileSystemResource;
            if (fileSystemResource != null)
            {
                fileSystemResource.UpdateFileSystemForDelete();
            }
        }

        public void UpdateFileSystemForRestore()
        {
            var fileSystemResource = GetImplementationModule(GetProject()) as IFileSystemResource;
            if (fileSystemResource != null)
            {
                fileSystemResource.UpdateFileSystemForRestore();
            }
        }
    }


	/// <summary>
	/// Project explorer node for a consumed app service, with fixed Settings and domain model
	/// children.
	/// </summary>
	class ConsumedAppServiceNode : NamedDocumentNode
	{
		private readonly ConsumedAppService consumedAppService;

		public ConsumedAppServiceNode(ConsumedAppService consumedAppService, ProjectExplorerTreeInfo info)
			: base(consumedAppService, GetChildNodes(consumedAppService, info), info)
		{
			this.consumedAppService = consumedAppService;
		}

        private static IList<ProjectExplorerNode> GetChildNodes(ConsumedAppService importedAppService, ProjectExplorerTreeInfo info)
		{
			return ListUtil.New<ProjectExplorerNode>(
				new ConsumedAppServiceSettingsNode(importedAppService, info),
                new AppServiceDomainModelNode(importedAppService, info));
		}

        /// <summary>
        /// Activating the node does nothing; the Settings child opens the editor.
        /// </summary>
        public override void NodeActivated()
        {

        }

		public override void ContextMenuOpening(ProjectExplorerControl control, List<ToolStripItem> items)
		{
			base.ContextMenuOpening(control, items);
			// Properties and refresh are offered only when experimental features are enabled.
			if (!ModelerGui.Instance.IncludeExperimentalFeatures){return;}
			items.Add(new ToolStripMenuItem("Properties", Zenranix.Modeler.Properties.Resources.properties_active, (s, e) => EditProperties()));
			// Refresh just drops the module, and the next ImplementationModule read builds a new
			// one.
			items.Add(new ToolStripMenuItem("Refresh implementation module", Zenranix.Modeler.Properties.Resources.Refresh, (s, e) => consumedAppService.RemoveImplementationModule( )));
		}

		private void EditProperties()
		{
			var form = new AppstorePropertiesForm(consumedAppService);
			FormSpecUtil.ShowDialog(form, string.Format("Properties of module {0}", consumedAppService.Name), "", 640);
		}
		
	}
}
