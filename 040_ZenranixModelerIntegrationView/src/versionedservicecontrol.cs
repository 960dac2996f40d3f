/*
 * Builds the properties dialog of a published web service as three tabs. Operations is a grid of
 * the service's published operations. Settings holds validation, header authentication, target
 * namespace, XML options and the WSDL/XSD export buttons. Documentation holds free text. Most
 * controls read and write the service directly through Get/Set lambdas, but the target namespace
 * is buffered in a field and only written back, trimmed, in BeforeCommit after the exposed name
 * and the namespace pass their checks. FocusElement opens the dialog focused on a microflow
 * (adding it as an operation) or on an operation, and both export buttons first require the
 * project's background check to report no errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Editors;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Grids;

namespace Zenranix.Modeler.Integration.View
{
    public partial class VersionedServiceControl : DefaultModalPropertiesSpec
    {
        /// <summary>
        /// Used by CheckProject to block exports while the project has consistency errors.
        /// </summary>
        private readonly IBackgroundCheckerUI backgroundCheckerUI;
        private readonly IDialogs dialogs;
        private readonly IFileSystem fileSystem;
        private readonly VersionedService versionedService;
        /// <summary>
        /// Edited copy of the service's target namespace; the text box binds here, and the service
        /// only receives it in BeforeCommit.
        /// </summary>
        private string targetNamespace;


        private Grid operationGrid;


        public VersionedServiceControl(VersionedService versionedService, IBackgroundCheckerUI backgroundCheckerUI, IDialogs dialogs, IFileSystem fileSystem)
        {
            this.dialogs = dialogs;
            this.fileSystem = fileSystem;
            this.backgroundCheckerUI = backgroundCheckerUI;

            this.versionedService = versionedService;
            this.targetNamespace = versionedService.TargetNamespace;
        }

        #region IDefaultModalProperties

        public override void CollectControls(IGroup grp, IUIFrameworkControl control)
        {
            TabControlSpec pctTab = grp.AddTabControl();

            // The caption is reused lowercased in the label below, so it reads "...used as
            // operations in other projects."
            string tabCaption = "Operations";
            TabPageSpec pagOperations = pctTab.AddTabPage(tabCaption);

            pagOperations.AddLabel("Select your microflows so they can be used as " + tabCaption.ToLower() + " in other projects.");
            pagOperations.AddGrid<PublishedOperation>("Actions", () => versionedService.Operations, InitGrid, 200);

            TabPageSpec pagSettings = pctTab.AddTabPage("Settings");
            pagSettings.AddGroupBox("Validation")
                .AddRadioButtonsBool("Validate against WSDL", "Yes", "No", false)
                .Get(() => versionedService.Validate)
                .Set(v => versionedService.Validate = v);

            GroupBoxSpec pnlAuthHeader = pagSettings.AddGroupBox("Authentication");
            // Every value of the enum becomes a radio option, each labelled by
            // EnumUtil.GetCaption.
            List<HeaderAuthentication> hdrAuthenticationValues = Utility.EnumUtil.GetValues<HeaderAuthentication>();
            pnlAuthHeader.AddRadioButtons(" ", hdrAuthenticationValues, Utility.EnumUtil.GetCaption, true)
                .Get(() => versionedService.HeaderAuthentication)
                .Set(v => versionedService.HeaderAuthentication = v)
                .ShowLabel(false);
            // The schema, import mapping and microflow controls are added only when the mode is
            // already Custom as the dialog is built; switching the radio button does not add
            // them by itself.
            if (versionedService.HeaderAuthentication == HeaderAuthentication.Custom)
            {
                pnlAuthHeader.AddLabel("Use a predefined schema from Zenranix Studio Pro, an imported XML schema document or a schema document from your local machine.");
                TableSpec tblAuthHeader = pnlAuthHeader.AddTable();
                ColumnSpec col1AuthHeader = tblAuthHeader.AddColumn(400, true);
                tblAuthHeader.AddColumn(40, false);
                col1AuthHeader.AddButton("Schema import wizard...", ImportCustomAuthenticationSchema);
                col1AuthHeader.AddIdentifierSelector<ImportMappingIdentifier, ImportMapping>(versionedService, "Import mapping",
                    m => CommonSelectors.SelectDocument(versionedService, m, true, null, null))
                    .Get(() => versionedService.HeaderImportMappingId)
                    .Set(v => versionedService.HeaderImportMappingId = v);

                // The mapping is resolved once while the dialog is built. If it is unset or cannot
                // be resolved, or it does not allow overriding, the fallback radio buttons are
                // left out, and the options come from that mapping's allowed values.
                ImportMapping importMapping = versionedService.HeaderImportMappingId.Resolve(versionedService);
                if (importMapping != null && importMapping.RootObjectHandlingBackupAllowOverride)
                {
                    col1AuthHeader.AddRadioButtons("If no object was found", importMapping.AllowedRootObjectHandlingBackupEnums, Utility.EnumUtil.GetCaption)
                        .Get(() => versionedService.ObjectHandlingBackup)
                        .Set(v => versionedService.ObjectHandlingBackup = v);
                }

                col1AuthHeader.AddIdentifierSelector<MicroflowIdentifier, Microflow>(versionedService, "Microflow",
                    m => CommonSelectors.SelectDocument(versionedService, m, true, null, null))
                    .Get(() => versionedService.HeaderMicroflowId)
                    .Set(v => versionedService.HeaderMicroflowId = v);
            }

            GroupBoxSpec pnlConfig = pagSettings.AddGroupBox("Configuration");
            // Bound to the buffered field rather than the service, so typing here changes nothing
            // until BeforeCommit.
            pnlConfig.AddTextBox("Target namespace", null, true)
                .Get(() => this.targetNamespace)
                .Set(v => this.targetNamespace = v);

            TableSpec tblpnlConfig = pnlConfig.AddTable();
            ColumnSpec colfrmConfig = tblpnlConfig.AddColumn(132, true);
            colfrmConfig.AddLabel("Generated XML");
            ColumnSpec col2frmConfig = tblpnlConfig.AddColumn(132, false);
            // The checkbox is the inverse of OptimizedXml: ticking it sets OptimizedXml to false,
            // and unticking sets it to true.
            col2frmConfig.AddCheckBox("Include tags for associations")
                .Get(() => !versionedService.OptimizedXml)
                .Set(v => versionedService.OptimizedXml = !v);

            TableSpec tblpagSettings = pagSettings.AddTable();
            ColumnSpec col1pagGeneral = tblpagSettings.AddColumn(120, true);
            col1pagGeneral.AddButton("Export WSDL file", SaveWsdl);
            ColumnSpec col2pagGeneral = tblpagSettings.AddColumn(200, true);
            col2pagGeneral.AddButton("Export XML schema definition", SaveXsd);
            tblpagSettings.AddColumn(200, false);


            TabPageSpec pagDoc = pctTab.AddTabPage("Documentation");
            pagDoc.AddMultilineTextBox("Documentation", 10, null, false, true)
                .Get(() => versionedService.Documentation)
                .Set(v => versionedService.Documentation = v)
                .ShowLabel(false);
        }

        private void ImportCustomAuthenticationSchema()
        {
            ImportHeaderSchemaForm form = new ImportHeaderSchemaForm(versionedService);

            // A false dialog result ends here silently, without either info message.
            if (!DialogUtils.ShowEtoDialog(form))
            {
                return;
            }

            List<string> parameters = form.GetSelectedParameters().ToList();

            WebServiceSchemaImporter webServiceSchemaImporter = new WebServiceSchemaImporter(fileSystem, versionedService);
            // A source value outside the three cases below leaves this false and so reports the
            // cancelled message.
            bool imported = false;

            switch (form.HeaderSchemaSource)
            {
                case HeaderSchemaSource.Predefined:
                    imported = webServiceSchemaImporter.ImportPredefinedSchema(form.SelectedHeaderSchema, form.GetSelectedSchemaText(), parameters);
                    break;
                case HeaderSchemaSource.SchemaDocument:
                    imported = webServiceSchemaImporter.ImportSchemaDocument(form.SelectedSchema, parameters);
                    break;
                case HeaderSchemaSource.File:
                    imported = webServiceSchemaImporter.ImportFile(form.SchemaFile, parameters);
                    break;
            }

            if (imported)
            {
                dialogs.Info("The authentication schema has been imported.");
            }
            else
            {
                dialogs.Info("The authentication schema has not been imported, because the wizard was cancelled.");
            }
        }

        public override bool BeforeCommit()
        {
            // The exposed name is checked against the container's name before the namespace; a
            // failure shows the error and returns false, leaving the namespace unsaved.
            Result checkExposedNameResult = WsdlUtil.CheckExposedName("the published web service", versionedService.Container.Name, "exposed name");

            if (!checkExposedNameResult.Successful)
            {
                dialogs.Error(checkExposedNameResult.ErrorMessage);
                return false;
            }

            // Make sure the namespace isn't bedraggled with whitespaces.
            string trimmedTargetNamespace = this.targetNamespace.Trim();
            // A present value means a problem was found; its message is shown and the service
            // keeps its old namespace.
            Option<ProblemDescription> errorTarget = WsdlUtil.CheckTargetNamespace(trimmedTargetNamespace);
            if (errorTarget.HasValue)
            {
                dialogs.Error(errorTarget.Value.Message);
                return false;
            }

            // Reached only when both checks pass, so the service never holds a rejected namespace.
            versionedService.TargetNamespace = trimmedTargetNamespace;

            return true;
        }

        #endregion


        #region IModalProperties

        public override void FocusElement(FocusInfo focusInfo)
        {
            object focusElement = focusInfo.Element;
            // A focused microflow is added as an operation; any other element can only open an
            // operation for editing.
            if (focusElement is Microflow focusedMicroflow)
            {
                versionedService.AddEntry(focusedMicroflow, true);
                operationGrid?.Rebuild();
            }
            else
            {
                if (focusElement is PublishedOperation focusedOperation)
                {
                    versionedService.EditEntry(focusedOperation);
                }

                // A data member opens the operation that contains it; one outside any operation is
                // ignored.
                if (focusElement is DataMember focusedDataMember && focusedDataMember.FindContaining<PublishedOperation>() is PublishedOperation operationContainer)
                {
                    versionedService.EditEntry(operationContainer);
                }
            }
        }

        #endregion

        /// <summary>
        /// Operations of the service: a picked microflow is added as an operation, and edits and
        /// removals go through the service so it keeps its operation names in step.
        /// </summary>
        private void InitGrid(IEtoGridConfig<PublishedOperation> config)
        {
            // Single-row selection means the edit and delete buttons act on exactly one operation.
            config.FullRowSelect = true;
            config.MultiSelect = false;
            config.RowHeadersVisible = false;
            config.ShowToolbar = true;
            config.EditOnEnter = true;

            config.AddToolAddButton(AddOperation);
            config.AddToolEditButton(operation => versionedService.EditEntry(operation));
            config.AddToolDeleteButton(versionedService.RemoveEntry);

            config.AddTextColumn("Name", 200, operation => operation.Name);
            // Operations without a microflow show an empty Microflow cell instead of failing on
            // null.
            config.AddTextColumn("Microflow", 200, operation => operation.MicroflowId?.ToString() ?? "");
            config.AddTextColumn("Description", 300, operation => operation.Description);
        }

        /// <summary>
        /// Returns the new operation, or null when no microflow is picked.
        /// </summary>
        private PublishedOperation AddOperation()
        {
            var result = CommonSelectors.SelectMicroflow(versionedService, null, false);
            // A selection that is absent, or is not a Microflow, also yields null, so no entry is
            // added.
            return result.HasValue && result.Value is Microflow microflow
                ? versionedService.AddEntry(microflow, true)
                : null;
        }

        /// <summary>
        /// The same suggestion, the service's name, is used for both the WSDL and the XSD export;
        /// the file extension comes from the save dialog's filter.
        /// </summary>
        private string GetSuggestedName()
        {
            return versionedService.Name;
        }

        private bool CheckProject()
        {
            // Runs the background consistency check on demand; any error stops the export before
            // the save dialog opens.
            if (backgroundCheckerUI.Check().HasErrors)
            {
                dialogs.Error("Please address the consistency errors before saving the file.");
                return false;
            }

            return true;
        }

        private void SaveWsdl()
        {
            if (!CheckProject())
            {
                return;
            }

            string suggestedFileName = GetSuggestedName();
            string targetPath = dialogs.SaveFile("Export WSDL", "Web Service Definition Files (*.wsdl)|*.wsdl", suggestedFileName);
            // An empty or null path, as when the save dialog is dismissed, skips writing.
            if (!string.IsNullOrEmpty(targetPath))
            {
                versionedService.SaveWsdl(targetPath);
            }
        }

        private void SaveXsd()
        {
            if (!CheckProject())
            {
                return;
            }

            string suggestedFileName = GetSuggestedName();
            string targetPath = dialogs.SaveFile("Export XSD", "XML Schema Definition Files (*.xsd)|*.xsd", suggestedFileName);
            // Same flow as SaveWsdl, only writing the schema definition instead.
            if (!string.IsNullOrEmpty(targetPath))
            {
                versionedService.SaveXsd(targetPath);
            }
        }

    }
}
