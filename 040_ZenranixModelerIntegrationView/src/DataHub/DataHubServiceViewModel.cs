/*
 * Presents one Data Hub service in the modeler as a summary with two indicator icons and a tree of
 * entity nodes with attribute children, tied to the TDocument documents in the project that share
 * the service's endpoint. The constructor builds the support level, summary and indicators, takes
 * a snapshot of the project's documents, builds the first tree and then calls Update. Update
 * re-reads the documents, refreshes connection info and rebuilds every node, so the consuming
 * entities and the enabled state follow the project. ShowAllEntitiesAsync fetches the full entity
 * list while a timer animates a "Loading" label, then replaces the tree. The context menu offers
 * the catalog link and the connection settings of each consumed document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DataHub.Catalog.Analytics;
using Zenranix.Modeler.DataHub.Catalog.Analytics.Events;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Zenranix.Modeler.Integration.DataHub;
using Zenranix.Modeler.DataHub.Catalog;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Controls.Popups;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Settings;
using Zenranix.Modeler.Utility.Trees;
using Node = Zenranix.Modeler.Controls.Tree.Node;
using IUrlOpener = Zenranix.Modeler.Controls.UrlOpeners.IUrlOpener;

namespace Zenranix.Modeler.Integration.View.DataHub
{
    /// <summary>
    /// One Data Hub service with its entity tree, over the consumed documents of type TDocument
    /// that use its endpoint. Subclasses for a document type (OData, Kafka) start their own
    /// update; this class opens the document. This generation shows no association nodes, so
    /// initiallySortAssociations is not used. Catalog links of entities follow the market's
    /// Data Hub Catalog restriction.
    /// </summary>
    public class DataHubServiceViewModel<TDocument> : ViewModel, IDataHubServiceViewModel, IContextMenuItemsProvider, IDisposable
        where TDocument : RemoteEntitySourceDocument
    {
        private readonly IProject project;
        private readonly IDataHubDataManager dataHubDataManager;
        private readonly IIconManager iconManager;
        private readonly IUrlOpener urlOpener;
        private readonly IModelerVersionProvider modelerVersionProvider;
        private readonly IMarketRestrictions marketRestrictions;

        private readonly DataHubServiceData serviceData;
        private readonly string showAllCaption;
        private readonly bool initiallyExpandEntityNodes;
        private readonly bool visualizeExcludedAttributes;
        private readonly bool useLocalNames;

        private readonly System.Timers.Timer loadingEntitiesTimer;

        private bool expanded;
        /// <summary>
        /// Stays null until the first Update assigns it, and the public getter turns that null into
        /// an empty list.
        /// </summary>
        private IList<RemoteEntitySourceDocument> consumedServiceDocuments;
        private bool showAllIsVisible;
        private bool loadingAllEntities;
        private int loadingTextEllipsisCount;
        private string showAllErrorMessage;
        /// <summary>
        /// Starts from the constructor argument and is switched on for good once
        /// ShowAllEntitiesAsync succeeds, so every later rebuild sorts attributes by label.
        /// </summary>
        private bool sortAttributes;
        /// <summary>
        /// Every TDocument in the project, whatever its endpoint; the endpoint and version checks
        /// behind IsServiceEnabled read it, and only the constructor and Update refresh it.
        /// </summary>
        private IEnumerable<TDocument> allConsumedServiceDocuments;

        public string Name => serviceData.Name;
        public string Version => serviceData.Version;
        public string ApplicationId => serviceData.ApplicationId;

        [NotNull]
        public IList<RemoteEntitySourceDocument> ConsumedServiceDocuments
        {
            // The getter returns a new empty list while the field is null, so items added to that
            // list are not kept.
            get { return consumedServiceDocuments ?? new List<RemoteEntitySourceDocument>(); }
            set
            {
                // The indicators and the summary are refreshed only when SetField returns true;
                // Update assigns a new list on every call.
                if (SetField(ref consumedServiceDocuments, value))
                {
                    ServiceUpdateIndicator.Visible = IsUpdateAvailable;
                    ServiceUsedIndicator.Visible = IsUsedInProject;
                    
                    ServiceSummaryViewModel.ConsumedODataServices = value;
                    ServiceSummaryViewModel.ServiceIcon = Icon;
                }
            }
        }

        /// <summary>
        /// The icon is worked out again on each read, so it follows the current first consumed
        /// document.
        /// </summary>
        private Image Icon => GetServiceIcon();

        [CanBeNull]
        public Uri ServiceCatalogUrl => serviceData.CatalogUrl;

        public bool Expanded
        {
            get { return expanded; }
            set { SetField(ref expanded, value); }
        }

        /// <summary>
        /// While loading, the label shows "Loading" followed by 1 to 3 dots from
        /// loadingTextEllipsisCount, for example "Loading.." at count 2; otherwise it shows the
        /// caption given to the constructor.
        /// </summary>
        public string ShowAllLabelText => loadingAllEntities ? "Loading" + new string('.', loadingTextEllipsisCount) : showAllCaption;

        public bool ShowAllIsVisible
        {
            get { return showAllIsVisible; }
            private set { SetField(ref showAllIsVisible, value); }
        }

        /// <summary>
        /// An empty string counts as no failure, which is why ShowAllEntitiesAsync clears the error
        /// by setting "".
        /// </summary>
        public bool ShowAllFailed => !string.IsNullOrEmpty(ShowAllErrorMessage);

        public string ShowAllErrorMessage
        {
            get
            {
                return showAllErrorMessage;
            }

            private set
            {
                if (SetField(ref showAllErrorMessage, value))
                {
                    OnPropertyChanged(nameof(ShowAllFailed));
                }
            }
        }

        public bool IsUsedInProject => ConsumedServiceDocuments.Any();

        public string ConnectionInfo
        {
            get => ServiceSummaryViewModel.ConnectionInfo;
            // The setter pushes the text both to the tooltip of the checkmark indicator and to the
            // summary, so the two stay the same.
            set
            {
                ServiceUsedIndicator.ToolTip = value;
                ServiceSummaryViewModel.ConnectionInfo = value;
            }
        }

        public DataHubServiceSummaryViewModel ServiceSummaryViewModel { get; }

        public Controls.Tree.TreeViewModel<EntitySourceInfo> TreeViewModel { get; } = new Controls.Tree.TreeViewModel<EntitySourceInfo>(null)
        {
            ShowFilter = false,
            ShowToolbar = false,
            ExpandSingleRootNode = false
        };

        public DataHubServiceViewModel(
            IProject project,
            IDataHubDataManager dataHubDataManager,
            IIconManager iconManager,
            IPopupManager popupManager,
            IUrlOpener urlOpener,
            IEnumerable<IDataHubEntitySourceServiceHandler> entitySourceServiceHandlers,
            IModelerVersionProvider modelerVersionProvider,
            IMarketRestrictions marketRestrictions,
            DataHubServiceData serviceData,
            string showAllCaption,
            bool initiallyExpandEntityNodes,
            bool initiallySortAttributes,
            bool visualizeExcludedAttributes,
            bool initiallySortAssociations,
            bool useLocalNames)
        {
            this.project = project;
            this.dataHubDataManager = dataHubDataManager;
            this.iconManager = iconManager;
            this.urlOpener = urlOpener;
            this.modelerVersionProvider = modelerVersionProvider;
            this.marketRestrictions = marketRestrictions;
            this.showAllCaption = showAllCaption;
            this.initiallyExpandEntityNodes = initiallyExpandEntityNodes;
            this.sortAttributes = initiallySortAttributes;
            this.visualizeExcludedAttributes = visualizeExcludedAttributes;
            this.useLocalNames = useLocalNames;

            this.serviceData = serviceData;

            // ServiceSupport has to exist before the summary and the indicators, because both take
            // it or its support level.
            ServiceSupport = new DataHubServiceSupport(modelerVersionProvider, entitySourceServiceHandlers, serviceData);
            // A None support level makes both indicators disabled and leaves the service
            // collapsed at first.
            var isValidSupportLevel = !(ServiceSupport.SupportLevel == SupportLevel.None);

            var serviceSummaryModel = new DataHubServiceSummaryModel(serviceData.Name, serviceData.Version, serviceData.ApplicationId, serviceData.ApplicationIcon, serviceData.EnvironmentType, serviceData.EnvironmentName, serviceData.Description, serviceData.CatalogUrl, serviceData.Contact, serviceData.Tags);
            ServiceSummaryViewModel = new DataHubServiceSummaryViewModel(popupManager, serviceSummaryModel, false, ServiceSupport) { ServiceInfoButtonVisible = true };

            // The checkmark indicator gets the summary's connection info as it stands before
            // Update; Update later sets it again through ConnectionInfo.
            ServiceUsedIndicator = new ClickableIconViewModel(EtoIcons.CheckmarkFill, false, isValidSupportLevel, ConnectionInfo);
            ServiceUpdateIndicator = new ClickableIconViewModel(EtoIcons.UpdateAvailableBlue, false, isValidSupportLevel, onClick: _ => { UpdateConsumedService(); });

            ServiceSummaryViewModel.ClickableIconViewModels.Add(ServiceUsedIndicator);
            ServiceSummaryViewModel.ClickableIconViewModels.Add(ServiceUpdateIndicator);

            // Both indicators and the summary must exist before Update runs, because the
            // ConsumedServiceDocuments setter writes to them.
            Expanded = isValidSupportLevel;

            ShowAllIsVisible = !serviceData.AllItemsLoaded;

            // The snapshot has to be taken before InitializeTreeNodes, because IsServiceEnabled
            // reads it while the nodes are created.
            allConsumedServiceDocuments = Zenranix.Modeler.Projects.ProjectUtil.GetDocuments<TDocument>(project).ToList();

            // At this point ConsumedServiceDocuments is still empty, so the first nodes have no
            // consuming entities; the Update call below rebuilds them against the consumed
            // documents.
            InitializeTreeNodes(serviceData.Entities);
            Update();

            SetLoadingEllipsisCount(reset: true);

            // Every 300 ms the timer advances the dots; ShowAllEntitiesAsync starts it and stops
            // it.
            loadingEntitiesTimer = new System.Timers.Timer(300);
            loadingEntitiesTimer.Elapsed += (s, e) => SetLoadingEllipsisCount();
        }

        private ClickableIconViewModel ServiceUpdateIndicator { get; }
        private ClickableIconViewModel ServiceUsedIndicator { get; }

        /// <summary>
        /// Called from the update icon, which is only shown when IsUpdateAvailable holds. A
        /// consumed document therefore exists, but the first one is used even if a different one
        /// is updatable.
        /// </summary>
        protected virtual void UpdateConsumedService()
        {
            ConsumedServiceDocuments.First().Edit();
        }

        /// <summary>
        /// The application icon comes first, then the icon of the first consumed document, then the
        /// placeholder icon.
        /// </summary>
        private Image GetServiceIcon()
        {
            if (serviceData.ApplicationIcon != null)
            {
                return serviceData.ApplicationIcon;
            }

            var consumedServiceDocument = ConsumedServiceDocuments.FirstOrDefault();
            if (consumedServiceDocument != null)
            {
                return iconManager.GetIcon(consumedServiceDocument);
            }

            return EtoIcons.ServiceIconPlaceholder;
        }

        public async Task ShowAllEntitiesAsync()
        {
            // The flag blocks a second call made while the first one is still awaiting the fetch;
            // that call returns at once without loading.
            if (loadingAllEntities)
            {
                return;
            }

            try
            {
                // The ellipsis is reset to 3 dots before the timer starts, so the label shows
                // "Loading..." right away.
                loadingAllEntities = true;
                SetLoadingEllipsisCount(reset: true);
                loadingEntitiesTimer.Start();

                ShowAllErrorMessage = "";

                Result<IEnumerable<DataHubEntityData>> result;
                // With a consumed document, entities are fetched through the first document;
                // without one, they are fetched by the service details URL, whose AbsoluteUri is
                // passed as null when that URL is missing.
                if (ConsumedServiceDocuments.Any())
                {
                    result = dataHubDataManager.GetAllEntities(ConsumedServiceDocuments.First());
                }
                else
                {
                    result = await dataHubDataManager.GetAllEntitiesAsync(serviceData.ServiceDetailsUrl?.AbsoluteUri);
                }

                // On failure the error is shown and ShowAllIsVisible stays true, so the user can
                // try again; the finally block still stops the timer and clears the loading flag.
                if (result.Failed)
                {
                    ShowAllErrorMessage = result.ErrorMessage;
                    return;
                }

                // Attributes from the full list are sorted by label from now on.
                sortAttributes = true;
                this.UpdateTreeNodes(result.Value.ToList());

                ShowAllIsVisible = false;
            }
            finally
            {
                loadingEntitiesTimer.Stop();
                loadingAllEntities = false;
                // The label is refreshed once more after the flag is cleared, so it goes back from
                // "Loading" to the caption.
                OnPropertyChanged(nameof(ShowAllLabelText));
            }
        }

        private EntitySourceInfo CreateEntitySourceInfo(DataHubEntityData entityData)
        {
            // Entities that carry a source document are identified by that document's identifier;
            // the others are identified by the service details URL.
            if (entityData.SourceDocument != null)
            {
                return new EntitySourceInfo(entityData.RemoteName, entityData.RemoteId, serviceData.Description, entityData.ServiceName, entityData.ServiceVersion, serviceData.ApplicationId, Icon, entityData.SourceDocument.Identifier, serviceData.EndpointId, serviceData.EnvironmentType, ServiceSupport);
            }
            return new EntitySourceInfo(entityData.RemoteName, entityData.RemoteId, serviceData.Description, entityData.ServiceName, entityData.ServiceVersion, serviceData.ApplicationId, Icon, serviceData.ServiceDetailsUrl, serviceData.EndpointId, serviceData.EnvironmentType, ServiceSupport);
        }

        /// <summary>
        /// Re-reads consumed documents from the project and rebuilds the tree. The order matters:
        /// ConsumedServiceDocuments must be set before the tree is rebuilt, because consuming entities
        /// and the enabled state depend on it.
        /// </summary>
        public void Update()
        {
            allConsumedServiceDocuments = Zenranix.Modeler.Projects.ProjectUtil.GetDocuments<TDocument>(project).ToList();
            ConsumedServiceDocuments = allConsumedServiceDocuments.Where(document => document.EndpointId == serviceData.EndpointId).ToList<RemoteEntitySourceDocument>();
            ServiceSummaryViewModel.UpdateConnectionInfo();
            
            ConnectionInfo = ServiceSummaryViewModel.ConnectionInfo;
            UpdateTreeNodes();
        }

        private void InitializeTreeNodes([NotNull] IEnumerable<DataHubEntityData> entitiesData)
        {
            // Only remote entities from user modules are candidates; CreateDataHubEntityNode
            // narrows them per node to the ones linked to this service's documents.
            var allConsumingEntities = project.GetModules(ModuleCategory.User)
                .SelectMany(m => m.DomainModel.Entities)
                .Where(e => e.IsRemote)
                .ToList();
            // The nodes are ordered by their visible label, case-insensitively, so "account" comes
            // before "Booking".
            TreeViewModel.Nodes = entitiesData.Select(dataHubEntityData => CreateDataHubEntityNode(dataHubEntityData, CreateEntitySourceInfo(dataHubEntityData), allConsumingEntities, dataHubEntityData.Attributes, initiallyExpandEntityNodes)).OrderBy(n => n.Label, StringComparer.OrdinalIgnoreCase).ToList();
        }

        /// <summary>
        /// Used after the full entity list arrives: each new entity is matched to an old node by
        /// remote name, and the match keeps its expansion state and EntitySourceInfo. An entity
        /// with no match starts collapsed with new source info.
        /// </summary>
        private void UpdateTreeNodes(IList<DataHubEntityData> entitiesData)
        {
            var allConsumingEntities = project.GetModules(ModuleCategory.User)
                .SelectMany(m => m.DomainModel.Entities)
                .Where(e => e.IsRemote)
                .ToList();
            var oldNodes = TreeViewModel.Nodes.ToList();
            TreeViewModel.Nodes = entitiesData.Select(
                entityData =>
                {
                    var oldNode = oldNodes.FirstOrDefault(node => entityData.RemoteName == node.Object.EntityName);
                    var initiallyExpanded = oldNode?.InitiallyExpanded ?? false;
                    var entitySourceInfo = oldNode?.Object ?? CreateEntitySourceInfo(entityData);

                    return CreateDataHubEntityNode(entityData, entitySourceInfo, allConsumingEntities, entityData.Attributes, initiallyExpanded);
                }).OrderBy(n => n.Label, StringComparer.OrdinalIgnoreCase).ToList();
        }

        /// <summary>
        /// Rebuilds every existing node in its current order from the data it already holds, so
        /// that consuming entities, enabled state and warnings reflect the current project and
        /// documents.
        /// </summary>
        public void UpdateTreeNodes()
        {
            var allConsumingEntities = project.GetModules(ModuleCategory.User)
                .SelectMany(m => m.DomainModel.Entities)
                .Where(e => e.IsRemote)
                .ToList();
            var entityNodes = new List<DataHubEntityNode>();
            foreach (var node in TreeViewModel.Nodes)
            {
                var sourceInfo = node.Object;
                // Attributes are read back from the existing child nodes; a node with no children
                // passes null, so it is rebuilt without attributes and cannot start expanded.
                var attributes = node.HasChildren() ? node.GetChildNodes().Select(n => ((DataHubAttributeNode)n).AttributeData).ToList() : null;
                entityNodes.Add(CreateDataHubEntityNode(((DataHubEntityNode)node).EntityData, sourceInfo, allConsumingEntities, attributes, node.InitiallyExpanded));
            }

            TreeViewModel.Nodes = entityNodes;
        }

        public void CollectMenuItems(IList<MenuItemModel> items)
        {
            // The catalog item is always added, but disabled when the service has no catalog URL.
            items.Add(new ActionMenuItemModel("View in Data Hub Catalog…", OpenCatalog, enabled: ServiceCatalogUrl != null));

            if (!IsUsedInProject)
            {
                return;
            }

            items.Add(new SeparatorMenuItemModel(""));

            // With one consumed document, a single plain item is shown; with several, each item is
            // labeled "Module.Document" so the user can tell them apart.
            if (ConsumedServiceDocuments.Count == 1)
            {
                items.Add(new ActionMenuItemModel("Go to connection settings", () => OpenConnectionSettings(ConsumedServiceDocuments.First())));

                return;
            }

            foreach (var service in ConsumedServiceDocuments)
            {
                items.Add(new ActionMenuItemModel(string.Format("Go to connection settings ({0}.{1})", service.GetModule().Name, service.Name), () => OpenConnectionSettings(service)));
            }
        }

        private DataHubEntityNode CreateDataHubEntityNode(DataHubEntityData entityData, EntitySourceInfo entitySourceInfo, IEnumerable<Zenranix.Modeler.DomainModels.IEntity> allConsumingEntities, [CanBeNull] IEnumerable<DataHubAttributeData> attributes, bool initiallyExpanded)
        {
            // A project entity consumes this node when its RemoteEntitySource points at one of
            // this service's consumed documents and its remote name equals the entity name of the
            // source info.
            var consumingEntities = allConsumingEntities.Where(consumingEntity =>
                consumingEntity.Source is RemoteEntitySource entitySource &&
                ConsumedServiceDocuments.Any(s => s.Identifier.Equals(entitySource.DocumentId)) &&
                entitySource.GetRemoteName() == entitySourceInfo.EntityName).ToList();

            // When sorting is off, attributes keep the order they came in, and null stays null.
            var sortedAttributes = (sortAttributes ? attributes?.OrderBy(GetNodeLabel, StringComparer.OrdinalIgnoreCase) : attributes)?.ToList();
            // A node starts expanded only if it was asked to and also has at least one attribute.
            // The catalog link is turned off when the market restriction disables the Data Hub
            // Catalog.
            var entityNode = new DataHubEntityNode(entitySourceInfo, GetNodeLabel(entityData), entityData, IsServiceEnabled, consumingEntities, entityData.CatalogUrl, urlOpener, !marketRestrictions.DataHubCatalogDisabled) { InitiallyExpanded = initiallyExpanded && sortedAttributes != null && sortedAttributes.Any() };
            if (sortedAttributes != null && sortedAttributes.Any())
            {
                entityNode.AddRange(sortedAttributes.Select(attributeData =>
                {
                    // An attribute with no platform support information counts as supported.
                    var isPlatformSupported = attributeData.PlatformSupport == null || attributeData.PlatformSupport.IsSupported;
                    var label = GetNodeLabel(attributeData);
                    // The type is added in brackets when present, for example "Price (Decimal)";
                    // otherwise only the label is shown.
                    var attributeLabel = string.IsNullOrEmpty(attributeData.Type)
                        ? label
                        : string.Format("{0} ({1})", label, attributeData.Type);
                    // Each attribute gets its own EntitySourceInfo built from the entity data, not
                    // the one the entity node carries.
                    var sourceInfo = CreateEntitySourceInfo(entityNode.EntityData);
                    var isAttributeEnabled = IsServiceEnabled && isPlatformSupported;
                    // For each consuming entity, the first attribute with the same remote name is
                    // taken; entities that lack it add nothing.
                    var consumingAttributes = consumingEntities.Select(e => e.Attributes.Cast<Attr>().FirstOrDefault(a => a.RemoteName == attributeData.RemoteName)).WhereNotNull().ToList();
                    // The warning marks an attribute that the project consumes the entity without,
                    // and it is shown only when visualizeExcludedAttributes is on.
                    var signalWarning = consumingEntities.Any() && !consumingAttributes.Any() && visualizeExcludedAttributes;
                    var attributeNode = new DataHubAttributeNode(sourceInfo, attributeLabel, isAttributeEnabled, consumingAttributes, attributeData, signalWarning);

                    if (isPlatformSupported)
                    {
                        return attributeNode;
                    }

                    // The tooltip names the attribute and the modeler display version, then lists
                    // each reason on its own line, each ending with a period.
                    attributeNode.Tooltip = "The attribute " + label + " is not supported in Zenranix " + modelerVersionProvider.GetDisplayVersion() + "." + Environment.NewLine + attributeData.PlatformSupport.Reasons.Select(reason => reason.Description.EnsureEndsWith(".")).NewlineSeparated();

                    return attributeNode;
                }));
            }

            return entityNode;
        }

        public DataHubServiceSupport ServiceSupport { get; }
        public string SecondaryInfo => ServiceSummaryViewModel.SecondaryInfo;

        /// <summary>
        /// True as soon as any one consumed document reports that it can be updated.
        /// </summary>
        public bool IsUpdateAvailable => ConsumedServiceDocuments.Any(s => s.CanUpdate());

        private string GetNodeLabel(DataHubEntityData entityData)
        {
            // Local names are used only when useLocalNames is on and the local name is not empty;
            // otherwise the remote name is shown.
            return useLocalNames && !string.IsNullOrEmpty(entityData.LocalName) ? entityData.LocalName : entityData.RemoteName;
        }

        private string GetNodeLabel(DataHubAttributeData attributeData)
        {
            return useLocalNames && !string.IsNullOrEmpty(attributeData.LocalName) ? attributeData.LocalName : attributeData.RemoteName;
        }

        public void ToggleInfoPopup(ImageView imageView)
        {
            ServiceSummaryViewModel.ToggleInfoPopup(imageView);
        }

        public void OpenCatalog()
        {
            // Without a catalog URL there is nothing to open and no analytics event is created.
            if (ServiceCatalogUrl == null)
            {
                return;
            }

            var analyticsEvent = new DataHubExternalLinkClickedEvent(DataHubExternalLinkSubject.ServiceCatalog, ServiceCatalogUrl, serviceData.Name, serviceData.Version, serviceData.ApplicationId);
            urlOpener.OpenUrlWithModelerQuery(ServiceCatalogUrl, analyticsEvent);
        }

        private static void OpenConnectionSettings(RemoteEntitySourceDocument remoteEntitySourceDocument)
        {
            remoteEntitySourceDocument.Edit();
        }

        private void SetLoadingEllipsisCount(bool reset = false)
        {
            if (reset)
            {
                loadingTextEllipsisCount = 3;
            }
            else
            {
                // The count cycles 1, 2, 3, 1…; after a reset to 3, the next tick gives 1.
                loadingTextEllipsisCount = loadingTextEllipsisCount < 3 ? loadingTextEllipsisCount + 1 : 1;
            }

            OnPropertyChanged(nameof(ShowAllLabelText));
        }

        /// <summary>
        /// True when the project consumes the same application and service name through another
        /// endpoint.
        /// </summary>
        private bool IsDifferentEndpointAvailable => allConsumedServiceDocuments.Any(service => service.EndpointId != serviceData.EndpointId && service.ApplicationId == serviceData.ApplicationId && service.ServiceName == serviceData.Name);

        /// <summary>
        /// True when a document on this endpoint has a different version from this service.
        /// </summary>
        private bool IsDifferentVersionAvailable => allConsumedServiceDocuments.Any(service => service.EndpointId == serviceData.EndpointId && service.Version != serviceData.Version);

        /// <summary>
        /// Entities and attributes are disabled when support is None, or when the project consumes
        /// this service through another endpoint or version.
        /// </summary>
        private bool IsServiceEnabled => ServiceSupport.SupportLevel != SupportLevel.None && !IsDifferentEndpointAvailable && !IsDifferentVersionAvailable;

        public void Dispose()
        {
            // Only the timer is disposed; the tree and the indicators are left as they are.
            loadingEntitiesTimer?.Dispose();
        }
    }
}
