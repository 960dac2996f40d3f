/*
 * Builds the properties editor for a versioned web service or app service as General, Actions or
 * Operations, and Settings tabs whose controls bind through Get/Set lambdas. Most fields write
 * straight into the service, but the name, target namespace and app service state are buffered in
 * local fields and are only applied in BeforeCommit after they pass validation. The operation grid
 * is captured when it is initialized, so FocusElement can rebuild it after adding a microflow.
 * Each export button first runs a project consistency check, then asks for a file path before
 * writing a WSDL, XSD or MSD file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Editors;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Dialogs;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Utility.UIFramework.Controls;
using Zenranix.Modeler.Core;
using CommonSelectors = Zenranix.Modeler.Common.CommonSelectors;

namespace Zenranix.Modeler.Integration.WebServices
{
    public class VersionedServiceControl : DefaultModalPropertiesSpec
    {
        /// <summary>
        /// The service being edited; apart from the three buffered values, the controls' setters
        /// write to it immediately.
        /// </summary>
        private readonly VersionedService versionedService;

        /// <summary>
        /// Passed to the Editable call of the input controls and to EditEntry; when false, the grid
        /// offers only a View button instead of new, edit and delete.
        /// </summary>
        private readonly bool editable;

        /// <summary>
        /// Chooses the field set: app services get version, status, icon, caption, description and
        /// MSD export; others get name, documentation and WSDL/XSD export, plus the Custom header
        /// authentication option.
        /// </summary>
        private readonly bool isAppService;

        /// <summary>
        /// Buffered copy of the name, edited by the Name box and applied by renaming the container
        /// in BeforeCommit.
        /// </summary>
        private string name;

        /// <summary>
        /// Buffered target namespace, trimmed and validated in BeforeCommit before being written
        /// back.
        /// </summary>
        private string targetNamespace;

        /// <summary>
        /// Buffered status, compared with the service's current state in BeforeCommit to decide
        /// whether confirmation and a consistency check are needed.
        /// </summary>
        private AppServiceState appServiceState;

        /// <summary>
        /// Set by InitGrid and null until the grid is built, which FocusElement checks before
        /// rebuilding.
        /// </summary>
        private Grid operationGrid;

        private static readonly Image microFlowIcon = Modeler.Properties.Resources.microflow;

        /// <summary>
        /// Initializes a new instance of the <see cref="VersionedServiceControl"/> class.
        /// </summary>
        /// <param name="versionedService">The versioned (app)service.</param>
        /// <param name="editable">if set to <c>true</c> the fields on this control can be edited.</param>
        /// <param name="isAppService">if set to <c>true</c> the versionedService is an app service.</param>
        public VersionedServiceControl(VersionedService versionedService, bool editable, bool isAppService)
        {
            this.versionedService = versionedService;
            this.editable = editable;
            this.isAppService = isAppService; // this is app service, regardless of the editability
            // Snapshot the three buffered values so they can be checked before they reach the
            // service.
            name = versionedService.Name;
            targetNamespace = versionedService.TargetNamespace;
            appServiceState = versionedService.AppServiceState;
        }

        /// <summary>
        /// Collects the controls of the service properties.
        /// </summary>
        /// <param name="grp">The group to add the controls to.</param>
        /// <param name="control">The control.</param>
        public override void CollectControls(IGroup grp, IUIFrameworkControl control)
        {
            TabControlSpec tabs = grp.AddTabControl();

            TabPageSpec generalTab = tabs.AddTabPage("General");

            TableSpec generalTable = generalTab.AddTable();
            ColumnSpec rightColumn = generalTable.AddColumn(500, true);
            // The 200-wide second column gets no controls and only takes up space beside the
            // fields.
            generalTable.AddColumn(200, false);

            if (isAppService)
            {
                // No setter is bound, so the version is shown but never changed here.
                rightColumn.AddTextBox("Version").Get(() => versionedService.Version);

                // Only two choices are offered: the enum's default value and Consumable.
                rightColumn.AddComboBox(
                    "Status",
                    new[] { default(AppServiceState), AppServiceState.Consumable },
                                            v => v.ToString())
                           .Get(() => appServiceState)
                           .Set(v => appServiceState = v)
                           .Editable(editable);

                TableSpec imageTable = rightColumn.AddTable();
                imageTable.AddColumn(140, true).AddLabel("Icon");

                ColumnSpec imageColumn = imageTable.AddColumn(30, true);
                // When the icon id does not resolve to an image, the preview is left out and only
                // the Select button remains.
                Image image = versionedService.ImageId.ToImage(versionedService);

                if (image != null)
                {
                    imageColumn.AddFormControl("icon", new ImageEditController())
                               .Get(() => image)
                               .ShowLabel(false);
                }

                // Opens SelectImage, which changes the service's image id only when the selector
                // returns a value.
                imageTable.AddColumn(60, true).AddButton("Select...", SelectImage, 20).Editable(editable);
                imageTable.AddColumn(100, false);

                rightColumn.AddTextBox("Caption")
                           .Get(() => versionedService.Caption)
                           .Set(v => versionedService.Caption = v)
                           .Editable(editable);

                generalTab.AddMultilineTextBox("Description", 5).Get(() => versionedService.Description)
                                                                .Set(v => versionedService.Description = v)
                                                                .Editable(editable);

                // An empty label serves as vertical spacing between the field groups.
                generalTab.AddLabel(" ");
            }

            if (!isAppService)
            {
                // The value is applied through a rename in BeforeCommit.
                rightColumn.AddTextBox("Name")
                           .Get(() => name)
                           .Set(v => name = v)
                           .Editable(editable);

                generalTab.AddLabel(" ");

                generalTab.AddMultilineTextBox("Documentation", 6).Get(() => versionedService.Documentation)
                                                                   .Set(v => versionedService.Documentation = v)
                                                                   .Editable(editable);
                generalTab.AddLabel(" ");
            }

            // Operation tab
            string actionLabel = isAppService ? "Actions" : "Operations";
            TabPageSpec operationTab = tabs.AddTabPage(actionLabel);
            // For an app service this reads "Select your microflows so they can be used as actions
            // in other projects."
            string description = string.Format("Select your microflows so they can be used as {0} in other projects.", actionLabel.ToLower());
            operationTab.AddLabel(description);
            // The grid reads the service's operations through the lambda and is configured by
            // InitGrid.
            operationTab.AddGrid(
                "Actions",
                () => versionedService.Operations,
                    InitGrid,
                    200);

            // Settings tab
            TabPageSpec settingsTab = tabs.AddTabPage("Settings");

            GroupBoxSpec authenticationGroup = settingsTab.AddGroupBox("Authentication");

            // All header authentication options are listed, except that Custom is removed for app
            // services.
            List<HeaderAuthentication> values = EnumUtil.GetValues<HeaderAuthentication>();

            if (isAppService)
            {
                values.Remove(HeaderAuthentication.Custom);
            }

            authenticationGroup.AddRadioButtons(" ", values, v => v.GetCaption(), true)
                               .Get(() => versionedService.HeaderAuthentication)
                               .Set(v => versionedService.HeaderAuthentication = v)
                               .Editable(editable)
                               .ShowLabel(false);

            // This reads the value stored on the service when the controls are collected; picking
            // Custom in the radio buttons above does not by itself add these controls in this
            // pass.
            if (versionedService.HeaderAuthentication == HeaderAuthentication.Custom)
            {
                authenticationGroup.AddLabel("Use a predefined schema from the Zenranix Modeler, an imported XML schema document or a schema document from your local machine.");

                TableSpec authenticationTable = authenticationGroup.AddTable();
                ColumnSpec authenticationColumn = authenticationTable.AddColumn(400, true);
                authenticationTable.AddColumn(40, false);

                authenticationColumn.AddButton("Schema import wizard...", ImportSchema, 23).Editable(editable);
                // Both selectors store their choice straight on the service: the import mapping
                // here and the header microflow below.
                authenticationColumn.AddIdentifierSelector<ImportMappingIdentifier, ImportMapping>(this.versionedService, "XML to domain mapping", m => Common.CommonSelectors.SelectDocument(versionedService, m, true))
                               .Get(() => versionedService.ImportMappingId)
                               .Set(v => versionedService.ImportMappingId = v)
                               .Editable(editable);
                authenticationColumn.AddIdentifierSelector<MicroflowIdentifier, Microflow>(this.versionedService, "Microflow", m => Common.CommonSelectors.SelectDocument(versionedService, m, true))
                               .Get(() => versionedService.HeaderMicroflowId)
                               .Set(v => versionedService.HeaderMicroflowId = v)
                               .Editable(editable);
            }

            GroupBoxSpec configurationGroup = settingsTab.AddGroupBox("Configuration");

            // Edits the buffered namespace, not the service itself.
            configurationGroup.AddTextBox("Target namespace")
                           .Get(() => targetNamespace)
                           .Set(v => targetNamespace = v)
                           .Editable(editable);

            TableSpec fileTable = settingsTab.AddTable();
            // One check provider is shared by the export buttons and handed to CheckProject on
            // each click.
            var projectCheckProvider = new ProjectCheckProvider();
            if (!isAppService)
            {
                // The export buttons have no Editable call, so they stay available on read-only
                // services.
                fileTable.AddColumn(120, true).AddButton("Export WSDL file", () => SaveWsdl(this.versionedService, projectCheckProvider), 23, Resources.disk);
                fileTable.AddColumn(200, true).AddButton("Export XML schema definition", () => SaveXsd(this.versionedService, projectCheckProvider), 23, Resources.disk);
                fileTable.AddColumn(200, false);
            }
            else
            {
                ColumnSpec column = fileTable.AddColumn(200, true);
                column.AddButton("Export Zenranix Service Definition", () => SaveMsd(this.versionedService, projectCheckProvider), 23, Resources.disk);
                fileTable.AddColumn(200, false);
            }
        }

        private void SelectImage()
        {
            // The selector starts from the current image id; a result without a value leaves the
            // service unchanged.
            Option<ImageIdentifier> selectedImage = CommonSelectors.SelectImage(versionedService, versionedService.ImageId);

            if (selectedImage.HasValue)
            {
                versionedService.ImageId = selectedImage.Value;
            }
        }

        private void ImportSchema()
        {
            new WebServiceSchemaImporter(versionedService, true).ImportSchema();
        }

        private void InitGrid(GridConfig<PublishedOperation> config)
        {
            config.FullRowSelect = false;
            // Keep the grid so FocusElement can rebuild it after adding a microflow.
            operationGrid = config.GetUnderlyingGrid();

            if (editable)
            {
            // New adds an entry with a null microflow; the user fills it in afterwards.
            config.AddToolNewButton(() => versionedService.AddEntry(null, true));
                config.AddToolEditButton(e => versionedService.EditEntry(e, editable));
            config.AddToolDeleteButton(versionedService.RemoveEntry);
            }
            else
            {
                // Create a button to view the operation details
                config.AddToolEditButton(e => this.versionedService.EditEntry(e, this.editable),
                    label: "View");
            }

            // Opens the microflow of the first selected operation only; FirstOrDefault yields null
            // when nothing is selected.
            config.AddToolCustomButton("Open microflow", publishedOperations => MicroflowUtil.OpenMicroflow(publishedOperations.FirstOrDefault()))
                .Image(microFlowIcon);

            config.ReadOnlyCellMarkMode = ReadOnlyCellMarkMode.Disable;

            // App services get an icon column and list captions, while plain services list
            // operation names.
            if (isAppService)
            {
                config.AddImageColumn("Icon", 5, GetImage);
            }

            if (isAppService)
            {
                config.AddTextColumn("Action", 40, op => op.Caption);
            }
            else
            {
            config.AddTextColumn("Operation", 40, op => op.Name);
            }
            // Concatenating with an empty string turns a null microflow id into an empty cell
            // instead of throwing.
            config.AddTextColumn("Microflow", 40, op => "" + op.MicroflowId);
        }

        private Image GetImage(PublishedOperation arg)
        {
            // Returns null when the operation's image id does not resolve for this service.
            MxImage img = arg.ImageId.ApplyResolve(versionedService);

            if (img == null)
            {
                return null;
            }

            return img.Image;
        }

        /// <summary>
        /// Check and possible fix integrity.
        /// </summary>
        /// <returns></returns>
        public override bool BeforeCommit()
        {
            // This checks the edited name field, which is the name applied by the rename below.
            Result nameResult = VersionedService.CheckWsdlName("the published web service", name);
            // Checks run in order name, namespace, state; the first failure shows an error and
            // returns false before anything is written to the service.
            if (!nameResult.Successful)
            {
                Dialogs.Error(nameResult.ErrorMessage);
                return false;
            }

            // Trimmed before checking, so surrounding spaces are neither validated nor stored.
            string ns = targetNamespace.Trim();
            Result result = VersionedService.CheckTargetNamespace(ns);
            if (result.Failed)
            {
                Dialogs.Error(result.ErrorMessage);
                return false;
            }

            //if status changed, let's do some extra checks
            if (appServiceState != versionedService.AppServiceState)
            {
                // Any change of state triggers this question; declining returns false and leaves
                // the service untouched.
                var confirm = Dialogs.AskConfirmation("Do you really want to make this version available for consumption by other apps? Once this version is consumable, you cannot edit it anymore.");
                if (!confirm)
                {
                    return false;
                }

                // Only a move to Consumable requires an error-free project, checked with a fresh
                // provider.
                if (appServiceState == AppServiceState.Consumable && !versionedService.CanSetAppServiceStateToConsumable(new ProjectCheckProvider()))
                {
                    Log.Error("Before you can set it to consumable, you should fix the consistency errors in the project.");
                    return false;
                }
            }

            // All writes happen after every check has passed: namespace, then rename, then state.
            versionedService.TargetNamespace = ns;

            // The rename goes through the container in follow-up mode, and only when the edited
            // name differs.
            if (name != versionedService.Container.Name)
            {
                versionedService.Container.Rename(ActionMode.Followup, name);
            }

            // This will also signal that changes have been commited.
            versionedService.SetAppServiceState(appServiceState);
            return true;
        }

        /// <summary>
        /// When a microflow is opened, it is added to the operation list
        /// so that the user won't have to add it explicitly.
        /// </summary>
        /// <param name="obj">The microflow being opened.</param>
        public override void FocusElement(object obj)
        {
            Microflow microflow = obj as Microflow;
            if (microflow != null)
            {
                versionedService.AddEntry(microflow, true); // this takes care that it is only added if needed
                // The grid is null when the operations tab has not been built yet, so only the
                // service is updated then.
                if (operationGrid != null)
                {
                    //Rebuild so that UI is refreshed
                    operationGrid.Rebuild();
                }
                return;
            }

            // Objects that are operations rather than microflows open their entry editor,
            // honouring the editable flag.
            PublishedOperation operation = obj as PublishedOperation;
            if (operation != null)
            {
                versionedService.EditEntry(operation, editable);
            }
        }

        private string GetSuggestedName(VersionedService versionedService)
        {
            // For example, a published app service named Orders at version 2 suggests "Orders 2";
            // other services suggest just "Orders".
            string name = versionedService.Name;
            if (versionedService.Container is PublishedAppService)
                name += " " + versionedService.Version;
            return name;
        }

        private bool CheckProject(IProject project, IProjectCheckProvider projectCheckProvider)
        {
            // Any consistency error blocks the export and logs a message instead of opening the
            // save dialog.
            if (projectCheckProvider.Check(project).ErrorCount == 0)
                return true;

            Log.Error("Before you can save the file, you should fix the consistency errors in the project.");
            return false;
        }

        private void SaveWsdl(VersionedService versionedService, IProjectCheckProvider projectCheckProvider)
        {
            // Exporting stops here when the project has consistency errors.
            if (!CheckProject(versionedService.GetProject(), projectCheckProvider))
                return;

            string suggestedName = GetSuggestedName(versionedService);
            string path = Dialogs.SaveFile("Export WSDL", "Web Service Definition Files (*.wsdl)|*.wsdl", suggestedName);
            // A null or empty path means no file was chosen, so nothing is written.
            if (!string.IsNullOrEmpty(path))
            {
                versionedService.SaveWsdl(path);
            }
        }

        private void SaveXsd(VersionedService versionedService, IProjectCheckProvider projectCheckProvider)
        {
            if (!CheckProject(versionedService.GetProject(), projectCheckProvider))
                return;

            string suggestedName = GetSuggestedName(versionedService);
            string path = Dialogs.SaveFile("Export XSD", "XML Schema Definition Files (*.xsd)|*.xsd", suggestedName);
            // As with WSDL, an empty path writes nothing.
            if (!string.IsNullOrEmpty(path))
            {
                versionedService.SaveXsd(path);
            }

        }

        private void SaveMsd(VersionedService versionedService, IProjectCheckProvider projectCheckProvider)
        {
            // The same project check guards the MSD export used for app services.
            if (!CheckProject(versionedService.GetProject(), projectCheckProvider))
                return;

            string suggestedName = GetSuggestedName(versionedService);
            string path = Dialogs.SaveFile("Export MSD File", "Zenranix Service Definition Files (*.msd)|*.msd", suggestedName);
            // The file is written only when a path was chosen.
            if (!string.IsNullOrEmpty(path))
            {
                versionedService.SaveMsd(path);
            }
        }
    }
}
