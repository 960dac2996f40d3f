/*
 * Builds the property editor for a published OData service. The General tab has read-only text
 * boxes whose buttons open validated dialogs, plus an entity grid whose selection picks the
 * members shown beside it. The Settings tab has configuration radio buttons, export buttons and a
 * security section. Each change to the service goes through UndoManager. The authentication
 * helpers share two pieces of state: oldSelection and previousAuthenticationMicroflowId. These
 * hold whatever was last switched off, so switching it back on restores it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Core.View.Security;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.View
{
    public class PublishedODataServiceSpec : DefaultControlSpec
    {
        private readonly PublishedODataService service;
        private readonly IActiveProblemsManager activeProblems;
        private readonly IDialogs dialogs;
        private readonly IDialogManager dialogManager;
        private readonly IPublishedODataFileOperations publishedODataFileOperations;
        private readonly bool publishBaseTypeFlagSpecified;
        /// <summary>
        /// Both option flags are read once in the constructor, so an option changed later is not
        /// seen by this instance.
        /// </summary>
        private readonly bool enableOData4;
        /// <summary>
        /// Written by the entities grid's selection tracking and read by CollectResourcesControls,
        /// which uses it to decide what the details pane shows.
        /// </summary>
        private PublishedODataResource CurrentResource { get; set; }
        /// <summary>
        /// Authentication types in effect when "requires authentication" was last turned off, put
        /// back when it is turned on again. It starts as Basic, so the first switch to Yes selects
        /// username and password.
        /// </summary>
        private readonly IList<RestAuthenticationType> oldSelection = new List<RestAuthenticationType>
            {
                RestAuthenticationType.Basic
            };
        /// <summary>
        /// Microflow id removed when custom authentication was disabled. It is restored and then
        /// set back to null when custom authentication is enabled again.
        /// </summary>
        private MicroflowIdentifier previousAuthenticationMicroflowId;


        public PublishedODataServiceSpec(PublishedODataService service, IActiveProblemsManager activeProblems, IDialogs dialogs,
            IDialogManager dialogManager, IOptionProvider optionProvider, IPublishedODataFileOperations publishedODataFileOperations)
        {
            this.service = service;
            this.activeProblems = activeProblems;
            this.dialogs = dialogs;
            this.dialogManager = dialogManager;
            this.publishedODataFileOperations = publishedODataFileOperations;
            publishBaseTypeFlagSpecified = optionProvider.Options.IsOptionSpecified<EnableODataBaseTypePublish>();
            enableOData4 = optionProvider.Options.IsOptionSpecified<EnableOData4>();
        }

        public override void CollectControls(IGroup grp, IUIFrameworkControl control)
        {
            var tabControl = grp.AddTabControl();
            var generalTab = tabControl.AddTabPage("General");
            var general = generalTab.AddGroupBox("General");
            // Each text box only has a getter; the value changes only through its Edit button
            // callback, which opens a dialog.
            general.AddTextBoxAndButton("&Service name", "&Edit...", EditServiceName)
                .Get(() => service.ServiceName);
            general.AddTextBoxAndButton("&Version", "E&dit...", EditVersion)
                .Get(() => service.Version);
            // The box shows the example URI, but EditPath edits the underlying Path.
            general.AddTextBoxAndButton("&Location", "Ed&it...", EditPath)
                .Get(() => service.ExampleUri);
            general.AddTextBoxAndButton("&Namespace", "Edi&t...", EditNamespaceName)
                .Get(() => service.NamespaceName);

            CollectResourcesControls(generalTab);

            var settingsTab = tabControl.AddTabPage("Settings");
            var configuration = settingsTab.AddGroupBox("Configuration");
            // The generalization choice appears only when the EnableODataBaseTypePublish option
            // was given.
            if (publishBaseTypeFlagSpecified)
            {
                configuration.AddRadioButtonsBool("Generalizations", "Publish generalizations",
                        "Flatten generalizations", false)
                    .Get(() => service.UseGeneralization)
                    .Set(v => UndoManager.Do(service, "Generalizations", () => service.UseGeneralization = v));
                configuration.AddHorizontalDivider();
            }

            if (enableOData4)
            {
                configuration.AddRadioButtonsEnum<PublishedODataVersion>("OData version", false)
                    .Get(() => service.ODataVersion)
                    .Set(v => UndoManager.PropDo(service, "OData version", () => service.ODataVersion = v));
            }

            configuration.AddRadioButtonsBool("Associations", "As a link (recommended)", "As an associated object id",
                    false)
                .Get(() => service.PublishAssociations)
                .Set(v => UndoManager.PropDo(service, "associations", () => service.PublishAssociations = v));

            var export = settingsTab.AddGroupBox("Export");
            // Shows the same example URI as Location, and the button exports the feed to a file.
            export.AddTextBoxAndButton("Service feed", "Export...", ExportServiceFeed)
                .Get(() => service.ExampleUri);
            export.AddTextBoxAndButton("Metadata", "Export...", ExportMetadata)
                .Get(() => service.MetadataUri);

            // With app security off, this call clears custom authentication instead of adding
            // controls.
            AddSecurityGroupControls(settingsTab);
        }

        private void CollectResourcesControls(IGroup grp)
        {
            var tableResources = grp.AddTable();
            var resourcesGrid = new PublishedODataServiceResourcesGrid(service, dialogs);
            // A fixed 550-wide column holds the entity grid; the details column takes the
            // remaining width.
            tableResources.AddColumn(550)
                .AddGroupBox("Entities")
                .AddGrid("Entities", () => service.Resources, resourcesGrid.Init, 450)
                .TrackSelection(PointerUtil.New(() => CurrentResource, v => CurrentResource = v))
                .Resizable();
            tableResources.AddSpacing();
            var columnDetails = tableResources.AddColumn(ColumnWidth.AutoExpand);
            // With no selected entity, only a placeholder label is shown instead of a members
            // grid.
            if (CurrentResource == null)
            {
                columnDetails.AddGroupBox("Entity details")
                    .AddLabel("Select an entity to show its details here");
            }
            else
            {
                var membersGrid = new PublishedODataMembersGrid(CurrentResource);
                var groupBox = columnDetails.AddGroupBox("Entity '" + CurrentResource.ExposedName + "'");
                groupBox.AddGrid("Members", GetResourceDataMembers, membersGrid.Init, 450)
                    .Resizable();
            }
        }

        private IEnumerable<DataMember> GetResourceDataMembers()
        {
            // Yields an empty sequence when nothing is selected. Cast throws if a child member is
            // not a DataMember.
            return CurrentResource?.DataEntity.ChildMembers.Cast<DataMember>() ?? Enumerable.Empty<DataMember>();
        }

        private void AddSecurityGroupControls(IGroup grp)
        {
            // CheckNothing hides the whole security group and strips any custom authentication
            // microflow from the service.
            if (service.GetProject().Security.SecurityLevel == SecurityLevel.CheckNothing)
            {
                ClearAuthentication();
                return;
            }

            IGroup security = grp.AddGroupBox("Security");
            // Yes means at least one authentication type is present; the setter goes through
            // SetRequiresAuthentication.
            security.AddRadioButtonsBool("Requires a&uthentication", "Yes", "No")
                .Get(() => service.AuthenticationTypes.Any())
                .Set(v => UndoManager.PropDo(service, "requires authentication", () => SetRequiresAuthentication(v)));

            // Method checkboxes and the entity access note appear only while at least one
            // authentication type exists.
            if (service.AuthenticationTypes.Any())
            {
                AddAuthenticationControls(security);
                security.AddLabel(
                    "Entity access defined in the domain model is also applied for entities exposed through OData.");
            }
        }

        private void ClearAuthentication()
        {
            // The info dialog and undo step happen only if a microflow id is set. Disabling
            // stashes that id in previousAuthenticationMicroflowId.
            if (service.AuthenticationMicroflowId != null)
            {
                dialogs.Info("App security is off, so the custom authentication settings for this service will be cleared");
                UndoManager.PropDo(service, "clear custom authentication", () => SetCustomAuthentication(false));
            }
        }

        /// <summary>
        /// Example: types {Basic, Microflow} switched off gives oldSelection {Basic, Microflow},
        /// empties the types and stashes the microflow id. Switching back on adds both types again,
        /// and SetCustomAuthentication(true) restores the id without adding Microflow twice.
        /// </summary>
        private void SetRequiresAuthentication(bool value)
        {
            if (value)
                service.AuthenticationTypes.AddRange(oldSelection);
            else
            {
                oldSelection.Clear();
                oldSelection.AddRange(service.AuthenticationTypes);
                service.AuthenticationTypes.Clear();
            }

            // Custom authentication is enabled only when turning authentication on and the
            // remembered selection includes Microflow. In every other case it is disabled.
            SetCustomAuthentication(value && oldSelection.Contains(RestAuthenticationType.Microflow));
        }

        private void AddAuthenticationControls(IGroup security)
        {
            var methods = security.AddTable();
            methods.AddColumnMarginColumn().AddLabel("Authentication methods");
            methods.AddColumn(ColumnWidth.Absolute(160)).AddCheckBox("Username and pass&word")
                .Get(() => HasAuthenticationType(RestAuthenticationType.Basic))
                .Set(v => SetAuthenticationType(RestAuthenticationType.Basic, v));
            methods.AddColumn(ColumnWidth.Absolute(103)).AddCheckBox("A&ctive session")
                .Get(() => HasAuthenticationType(RestAuthenticationType.Session))
                .Set(v => SetAuthenticationType(RestAuthenticationType.Session, v));
            methods.AddColumn(ColumnWidth.Absolute(100)).AddCheckBox("C&ustom")
                .Get(() => HasAuthenticationType(RestAuthenticationType.Microflow))
                .Set(v =>
                {
                    // Unchecking Custom is ignored when Microflow is the only type, so at least
                    // one method always stays selected. Checking is always applied.
                    if (v || service.AuthenticationTypes.Any(t => t != RestAuthenticationType.Microflow))
                        UndoManager.Do(service, "set custom authentication", () => SetCustomAuthentication(v));
                });
            
            // The microflow selector also appears when an id is set without the Microflow type.
            if (service.AuthenticationTypes.Contains(RestAuthenticationType.Microflow) ||
                service.AuthenticationMicroflowId != null)
            {
                var customBox = security.AddTable().AddColumn(ColumnWidth.AutoExpand);
                customBox.AddIdentifierSelector<MicroflowIdentifier, IMicroflow>(service, "M&icroflow", SelectMicroflow)
                    .Get(() => service.AuthenticationMicroflowId)
                    .Set(SetAuthenticationMicroflow);
            }

            if (service.AuthenticationTypes.Any())
            {
                // Shows the allowed role names joined with ", "; editing happens in the role
                // selector dialog.
                security.AddTextBoxAndButton("&Allowed roles", "Se&lect...", SelectSecurity)
                    .Get(() => string.Join(", ", service.AllowedRoleIds.Select(uid => uid.Name)));
            }
        }

        /// <summary>
        /// Enabling adds Microflow only if it is absent and restores any stashed id. Disabling
        /// removes the type and moves the current id into previousAuthenticationMicroflowId, so a
        /// later enable brings the same microflow back.
        /// </summary>
        private void SetCustomAuthentication(bool enabled)
        {
            if (enabled)
            {
                if (!service.AuthenticationTypes.Contains(RestAuthenticationType.Microflow))
                {
                    service.AuthenticationTypes.Add(RestAuthenticationType.Microflow);
                }

                if (previousAuthenticationMicroflowId != null)
                {
                    service.AuthenticationMicroflowId = previousAuthenticationMicroflowId;
                    previousAuthenticationMicroflowId = null;
                }
            }
            else
            {
                service.AuthenticationTypes.Remove(RestAuthenticationType.Microflow);

                if (service.AuthenticationMicroflowId != null)
                {
                    previousAuthenticationMicroflowId = service.AuthenticationMicroflowId;
                    service.AuthenticationMicroflowId = null;
                }
            }
        }

        private void SetAuthenticationMicroflow(MicroflowIdentifier microflowIdentifier)
        {
            UndoManager.PropDo(service, "set authentication microflow",
                () => service.AuthenticationMicroflowId = microflowIdentifier);
        }

        private SelectorResult<IMicroflow> SelectMicroflow(IMicroflow currentMicroflow)
        {
            // HttpRequest of the system HttpRequest type is passed as an argument to skip, along
            // with the system User type, when choosing the microflow.
            var argumentsToSkip = new List<NameAndType> { new NameAndType("HttpRequest", SystemModuleDataTypes.HttpRequestType) };
            return CommonSelectors.SelectMicroflow(service, currentMicroflow, argumentsToSkip, SystemModuleDataTypes.UserType);
        }

        private void EditServiceName()
        {
            // ValidateServiceName is wrapped as the form's validator. The service is changed only
            // when the dialog returns true.
            var textForm = new TextEditorForm("Service name", service.ServiceName, n => PublishedODataService.ValidateServiceName(n).ToResult());
            if (dialogManager.ShowEtoDialog(textForm))
                UndoManager.PropDo(service, "service name", () => service.ServiceName = textForm.Value);
        }

        private void EditVersion()
        {
            // Version has no validator, so any text the dialog accepts is stored.
            var textForm = new TextEditorForm("Version", service.Version);
            if (dialogManager.ShowEtoDialog(textForm))
                UndoManager.PropDo(service, "version", () => service.Version = textForm.Value);
        }

        private void EditNamespaceName()
        {
            var textForm = new TextEditorForm("Namespace", service.NamespaceName, n => PublishedODataService.ValidateNamespaceName(n).ToResult());
            if (dialogManager.ShowEtoDialog(textForm))
                UndoManager.PropDo(service, "namespace", () => service.NamespaceName = textForm.Value);
        }

        private void ExportServiceFeed()
        {
            // Export is refused while any published resource has an active error.
            if (!CanExport())
            {
                dialogs.Info("Please fix the errors related to the published resources first.");
                return;
            }

            // A null or empty file name means the save dialog was cancelled, and nothing is
            // written.
            var file = dialogs.SaveFile("Export Service Feed", "XML Files (*.xml)|*.xml", "services.xml");
            if (!string.IsNullOrEmpty(file))
                publishedODataFileOperations.SaveServiceFeed(service, file);
        }

        private void ExportMetadata()
        {
            if (!CanExport())
            {
                dialogs.Info("Please fix the errors related to the published resources first.");
                return;
            }

            var file = dialogs.SaveFile("Export oData Metadata", "XML Files (*.xml)|*.xml", "$metadata.xml");
            if (!string.IsNullOrEmpty(file))
                publishedODataFileOperations.SaveMetadata(service, file);
        }

        private void SelectSecurity()
        {
            // The role selector gets the module, the current roles and SetAllowedRoleIds as its
            // callback, and runs inside a transaction named "allowed roles".
            var formSpec = new ModuleRoleSelectorFormSpec(service.GetModule(), service.AllowedRoleIds, SetAllowedRoleIds);
            formSpec.ShowEtoDialogInTransaction(service, "allowed roles");
        }

        private void SetAllowedRoleIds(IEnumerable<ModuleRoleIdentifier> roleIds)
        {
            // Replaces the whole role list in one undo step rather than merging with the existing
            // roles.
            UndoManager.PropDo(service, "allowed roles", () =>
            {
                service.AllowedRoleIds.Clear();
                service.AllowedRoleIds.AddRange(roleIds);
            });
        }

        private bool HasAuthenticationType(RestAuthenticationType authenticationType)
        {
            return service.AuthenticationTypes.Contains(authenticationType);
        }

        /// <summary>
        /// Enabling adds the type only if it is absent, so there are no duplicates. Disabling
        /// happens only if another type remains. For example, unchecking Basic when only {Basic} is
        /// present does nothing, while {Basic, Session} leaves {Session}.
        /// </summary>
        private void SetAuthenticationType(RestAuthenticationType authenticationType, bool enabled)
        {
            if (enabled)
            {
                if (!service.AuthenticationTypes.Contains(authenticationType))
                    UndoManager.PropDo(service, "authentication methods",
                        () => service.AuthenticationTypes.Add(authenticationType));
            }
            else if (service.AuthenticationTypes.Any(t => t != authenticationType))
            {
                UndoManager.PropDo(service, "authentication methods",
                    () => service.AuthenticationTypes.Remove(authenticationType));
            }
        }

        private void EditPath()
        {
            var projectRoot =
                service.GetProject().Settings.ConfigurationSettings.ActiveConfiguration.ApplicationRootUrl;
            // A trailing slash on the root URL is stripped before "/odata/" is appended, so a root
            // ending in "app/" gives the prefix "app/odata/".
            var pathPrefix = StringUtil.StripTrailing(projectRoot, "/") + "/odata/";
            var textForm = new PrefixedTextEditorForm("Location", "Location", pathPrefix)
            {
                Value = service.Path,
                ValidateValue = v =>
                {
                    var result = PublishedODataService.ValidatePath(v);
                    return result.HasValue ? 
                        Validation.BlockingError(result.Value.Message) 
                        : null;
                }
            };
            if (dialogManager.ShowEtoDialog(textForm))
                UndoManager.PropDo(service, "path", () => service.Path = textForm.Value.TrimStart('/').TrimEnd('/'));
        }

        private bool CanExport()
        {
            // Sums the error counts of all resources. With no resources the sum is 0, so export is
            // allowed.
            return service.Resources.Sum(resource => activeProblems.GetActiveProblemCount(resource, ProblemSeverity.Error)) == 0;
        }
    }
}
