/*
 * Builds the published REST service editor in two tabs. The General tab has the name, version and
 * location fields, then a resources grid next to the operations grid of the selected resource. The
 * Settings tab has the security settings and the CORS settings. The selected resource and
 * operation live on this spec, so they survive rebuilds. FocusElement changes the selection and
 * asks the control remembered from CollectControls to rebuild. Name, version and authentication
 * changes go through the undo manager, and the CORS dialog runs in a transaction.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.View
{
    /// <summary>
    /// Body of the published REST service editor: the service's general settings, its resources and
    /// the operations of the selected resource, and its security settings. The location follows
    /// the application root URL, so the editor rebuilds this spec when the local runtime starts or
    /// stops.
    /// </summary>
    public class PublishedRestServiceSpec : DefaultControlSpec
    {
        private readonly PublishedRestService publishedRestService;
        private readonly IApplicationRootUrlProvider applicationRootUrlProvider;
        private readonly IRestOperationParameterUpdater parameterUpdater;
        private readonly IDragDropHelper dragDropHelper;
        private readonly IDialogManager dialogManager;
        private readonly IStorageUI storageUI;
        /// <summary>
        /// Set in CollectControls; until then it is null and FocusElement only stores the
        /// selection.
        /// </summary>
        private IUIFrameworkControl control;

        private PublishedRestServiceResource CurrentResource { get; set; }
        private PublishedRestServiceOperation CurrentOperation { get; set; }

        public PublishedRestServiceSpec(
            PublishedRestService publishedRestService,
            IApplicationRootUrlProvider applicationRootUrlProvider,
            IRestOperationParameterUpdater parameterUpdater,
            IDragDropHelper dragDropHelper,
            IDialogManager dialogManager,
            IStorageUI storageUI)
        {
            this.publishedRestService = publishedRestService;
            this.applicationRootUrlProvider = applicationRootUrlProvider;
            this.parameterUpdater = parameterUpdater;
            this.dragDropHelper = dragDropHelper;
            this.dialogManager = dialogManager;
            this.storageUI = storageUI;
        }

        /// <summary>
        /// Selects a resource, or an operation together with its resource, and rebuilds the
        /// controls so both grids show the selection. Other objects are ignored.
        /// </summary>
        public void FocusElement(object obj)
        {
            switch (obj)
            {
                case PublishedRestServiceResource resource:
                    CurrentResource = resource;
                    CurrentOperation = null;
                    break;
                case PublishedRestServiceOperation operation:
                    // An operation also selects its containing resource, so the operations grid is
                    // shown for it.
                    CurrentResource = operation.Container;
                    CurrentOperation = operation;
                    break;
                default:
                    // Other objects return without a rebuild and keep the current selection.
                    return;
            }

            control?.RebuildContents();
        }

        public override void CollectControls(IGroup grp, IUIFrameworkControl control)
        {
            this.control = control;

            var tabControl = grp.AddTabControl();
            var generalTab = tabControl.AddTabPage("General");
            var general = generalTab.AddGroupBox("General");
            // Each setter goes through UndoManager.PropDo with a label, so the edit can be undone
            // as one step.
            general.AddTextBox("&Service name")
                .Get(() => publishedRestService.ServiceName)
                .Set(v => UndoManager.PropDo(publishedRestService, "service name", () => publishedRestService.ServiceName = v));
            general.AddTextBox("&Version")
                .Get(() => publishedRestService.Version)
                .Set(v => UndoManager.PropDo(publishedRestService, "version", () => publishedRestService.Version = v));
            // Read-only; it is recomputed from the current application root URL of the service's
            // project.
            general.AddTextBox("&Location", true)
                .Get(() => publishedRestService.Location(applicationRootUrlProvider.ApplicationRootUrl(publishedRestService.GetProject())));

            CollectResourcesControls(generalTab);

            var settingsTab = tabControl.AddTabPage("Settings");
            AddSecurityControls(settingsTab);
            settingsTab.AddGroupBox("Cross-origin resource sharing (CORS)")
                .AddTextBoxAndButton("CORS settings", "&Edit...", EditCorsConfiguration)
                .Get(() => publishedRestService.CorsConfiguration.AllowedOriginsId?.ToString() ?? "All origins");
        }

        private void CollectResourcesControls(IGroup grp)
        {
            // A remembered resource that was deleted since the last pass is dropped, so the
            // operations column never shows a resource that is no longer in the service.
            if (CurrentResource != null && !publishedRestService.Resources.Contains(CurrentResource))
            {
                CurrentResource = null;
                CurrentOperation = null;
            }

            var table = grp.AddTable();
            var resourcesGrid = new PublishedRestServiceResourcesGrid(publishedRestService, applicationRootUrlProvider, parameterUpdater, dialogManager, storageUI);
            // Both grids are 400 high; TrackSelection writes the grid's selection back into
            // CurrentResource through the pointer.
            table.AddColumn(400)
                .AddGroupBox("Resources")
                .AddGrid("Resources", () => publishedRestService.Resources, resourcesGrid.Init, 400)
                .TrackSelection(PointerUtil.New(() => CurrentResource, v => CurrentResource = v))
                .Resizable();
            table.AddSpacing();
            var operationsColumn = table.AddColumn(ColumnWidth.AutoExpand);
            if (CurrentResource == null)
            {
                operationsColumn.AddGroupBox("Operations")
                    .AddLabel("Select a resource to show its operations here");
            }
            else
            {
                // A new operations grid is created on each build for the resource selected at that
                // time.
                var operationsGrid = new PublishedRestServiceOperationsGrid(CurrentResource, applicationRootUrlProvider, parameterUpdater, dragDropHelper, dialogManager);
                operationsColumn.AddGroupBox("Operations of resource '" + CurrentResource.Name + "'")
                    .AddGrid("Operations", GetCurrentOperations, operationsGrid.Init, 400)
                    .TrackSelection(PointerUtil.New(() => CurrentOperation, v => CurrentOperation = v))
                    .Resizable();
            }
        }

        private IEnumerable<PublishedRestServiceOperation> GetCurrentOperations()
        {
            // Returns an empty sequence rather than null when no resource is selected.
            return CurrentResource?.Operations ?? Enumerable.Empty<PublishedRestServiceOperation>();
        }

        private void AddSecurityControls(IGroup grp)
        {
            // With app security off the service accepts every request, so there is nothing to set.
            if (publishedRestService.GetProject().Security.SecurityLevel == SecurityLevel.CheckNothing)
                return;

            var security = grp.AddGroupBox("Security");
            // "Yes" means the service has at least one authentication type; there is no separate
            // flag.
            security.AddRadioButtonsBool("Requires a&uthentication", "Yes", "No")
                .Get(() => publishedRestService.AuthenticationTypes.Any())
                .Set(v => UndoManager.PropDo(publishedRestService, "requires authentication", () => SetRequiresAuthentication(v)));
            // Read-only; shows "(none)" when no roles are allowed, otherwise the role names joined
            // with commas.
            security.AddTextBox("Allowed roles", true)
                .Get(() => publishedRestService.AllowedRoleIds.Count == 0
                    ? "(none)"
                    : string.Join(", ", publishedRestService.AllowedRoleIds.Select(uid => uid.Name)));
        }

        /// <summary>
        /// Switching authentication on starts from the service's default methods; switching it off
        /// clears them.
        /// </summary>
        private void SetRequiresAuthentication(bool value)
        {
            // Clearing first means switching on again always resets to the defaults: a custom set
            // of methods is lost after off and on, and no type is added twice.
            publishedRestService.AuthenticationTypes.Clear();
            if (value)
                publishedRestService.AuthenticationTypes.AddRange(PublishedRestService.DefaultAuthenticationTypes);
        }

        private void EditCorsConfiguration()
        {
            // The CORS editor runs in a transaction on the service with the label "edit CORS".
            FormSpecUtil.ShowEtoDialogInTransaction(new CorsConfigurationEditor(publishedRestService.CorsConfiguration), publishedRestService, "edit CORS");
        }
    }
}
