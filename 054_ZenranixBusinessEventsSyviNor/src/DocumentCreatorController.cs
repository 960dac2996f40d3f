/*
 * Shows a modal OK/Cancel dialog where the user either creates an empty business event service or
 * imports one from an AsyncAPI YAML file, then hands the model change to the document creator
 * service. Two radio buttons swap which input rows are visible and resize the dialog. The OK
 * callback checks the chosen name's characters and then its uniqueness within the module before
 * calling the service. The nested functions share the dialog controls and a captured result local,
 * which OK sets on success. The result is opened in an editor and returned, and in the import flow
 * an information message follows.
 */
using Eto.Forms;
using Zenranix.BusinessEvents.ZenranixBuildExtension;
using static Zenranix.BusinessEvents.SyviNor.AsyncApiContract.Reader;
using Zenranix.BusinessEvents.SyviNor.EtoComponents;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview.SearchResults;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Zenranix.BusinessEvents.SyviNor
{
    [Export(typeof(IDocumentCreatorController))]
    internal class DocumentCreatorController : IDocumentCreatorController
    {
        private Zenranix.BusinessEvents.SyviNor.EtoComponents.ICharValidations charValidations;
        private IDocumentCreatorService documentCreatorService;
        private IMessageBoxService messageBoxService;
        private IDockingWindowService dockingWindowService;
        private Zenranix.BusinessEvents.ZenranixBuildExtension.IModelGenerator modelGenerator;

        [ImportingConstructor()]
        public DocumentCreatorController(Zenranix.BusinessEvents.SyviNor.EtoComponents.ICharValidations charValidations, IDocumentCreatorService documentCreatorService, IMessageBoxService messageBoxService, IDockingWindowService dockingWindowService, Zenranix.BusinessEvents.ZenranixBuildExtension.IModelGenerator modelGenerator)
        {
            this.charValidations = charValidations;
            this.documentCreatorService = documentCreatorService;
            this.messageBoxService = messageBoxService;
            this.dockingWindowService = dockingWindowService;
            this.modelGenerator = modelGenerator;
        }

        public IBusinessEventService CreateServiceDocument(IModel model, IFolderBase folderBase)
        {
            // Fails before any UI appears when the model does not pass the business events module
            // and version check.
            if (!Utils.ValidBusinessEventsModuleAndVersion(model))
            {
                return null;
            }

            Dialog dialog = null;
            RadioButton createRadio, importRadio;
            StackLayout docNameCreate, description, docNameImport, filePickerLayout;
            TextBox createNameTextBox;
            FilePicker filePicker;
            TextBox importNameTextbox;
            IBusinessEventService businessEventsService = null;
            // Throws BusinessEventsExtensionException before the dialog is built if the folder
            // belongs to no module.
            IModule module = GetModuleFromFolderBase(folderBase);
            // Both name boxes start from the same suggestion, made unique within the module, so
            // switching modes keeps a usable default.
            string initialDocumentName = ModelGenerator.GetUniqueDocumentName("Business_event_service", module);

            createRadio = new RadioButton()
            {
                Text = "Create a new business event service"
            };

            createNameTextBox = new TextBox
            {
                Text = initialDocumentName,
                ID = "Name"
            };

            importRadio = new RadioButton()
            {
                Text = "Use an existing business event service"
            };

            importNameTextbox = new TextBox
            {
                Text = initialDocumentName,
                ID = "Name"
            };

            filePicker = new FilePicker();
            filePicker.Filters.Add(new FileFilter("YAML file", ".yaml"));

            docNameCreate = Zenranix.BusinessEvents.SyviNor.EtoComponents.AddEditControls.CreateLabelAndControlRow("Document name", createNameTextBox);
            description = Zenranix.BusinessEvents.SyviNor.EtoComponents.AddEditControls.CreateDescriptionNoIndent("Import an AsyncAPI document of a business event service into this app.");
            docNameImport = Zenranix.BusinessEvents.SyviNor.EtoComponents.AddEditControls.CreateLabelAndControlRow("Document name", importNameTextbox);
            filePickerLayout = Zenranix.BusinessEvents.SyviNor.EtoComponents.AddEditControls.CreateLabelAndControlRow("AsyncAPI document", filePicker);

            // Every input row starts hidden, so only the two radio buttons show until one is
            // checked.
            docNameCreate.Visible = false;
            description.Visible = false;
            docNameImport.Visible = false;
            filePickerLayout.Visible = false;

            // CheckedChanged fires on both checking and unchecking; the handler is told which
            // radio raised it through the create and import flags.
            createRadio.CheckedChanged += (sender, e) => ToggleRadioButtons(sender, true, false);
            importRadio.CheckedChanged += (sender, e) => ToggleRadioButtons(sender, false, true);

            List<Control> content = new List<Control>
                {
                   createRadio, docNameCreate, importRadio, description, docNameImport, filePickerLayout
                };

            // The dialog local is filled through the out parameter, so handler calls made before
            // that assignment see null and skip the resize and button changes.
            bool dialogOk = DialogBuilder.ShowOkCancelDialog(Application.Instance.MainForm, "Business Event Service", content, () => OnDialogOk(), out dialog);
            // Only a successful OnDialogOk assigns the service, so null here covers cancel, failed
            // checks and the case with no radio checked.
            if (businessEventsService is null)
            {
                return null;
            }

            if (Utils.IsImportFlow(businessEventsService) && dialogOk)
            {
                messageBoxService.ShowInformation("Click one of the Add buttons to publish or subscribe to a business event. Alternatively, you can use the Integration pane (View > Integration) to add business events to your app.", null, null, null);
            }

            return businessEventsService;


            // Example: checking the import radio unchecks create, sets the height to 230, and
            // shows the description, import name and file picker rows while hiding the create name
            // row.
            void ToggleRadioButtons(object sender, bool create, bool import)
            {
                if (dialog is not null)
                {
                    // The default button is enabled on any radio change, including the unchecking
                    // event that returns just below.
                    dialog.DefaultButton.Enabled = true;
                }

                // Unchecking also raises this event, so only the newly checked radio drives the
                // layout.
                if (!((RadioButton)sender).Checked)
                {
                    return;
                }

                if (create)
                {
                    importRadio.Checked = false;
                    if (dialog is not null)
                    {
                        dialog.Height = 190;
                    }
                }

                if (import)
                {
                    createRadio.Checked = false;
                    if (dialog is not null)
                    {
                        dialog.Height = 230;
                    }
                }

                docNameCreate.Visible = create;

                description.Visible = import;
                docNameImport.Visible = import;
                filePickerLayout.Visible = import;
            }


            // Returns false after showing a message when a check or the service fails. Returns
            // true with no service if neither radio is checked.
            bool OnDialogOk()
            {
                if (createRadio.Checked)
                {

                    if (!ValidateDocumentName(createNameTextBox.Text, module))
                    {
                        return false;
                    }

                    try
                    {
                        // The service throws BusinessEventsExtensionException for model errors;
                        // its message is shown and OK reports failure.
                        businessEventsService = documentCreatorService.CreateService(model, folderBase, createNameTextBox.Text);
                    }
                    catch (BusinessEventsExtensionException e)
                    {
                        messageBoxService.ShowError(e.Message, null, null, null);
                        return false;
                    }

                    dockingWindowService.TryOpenEditor(businessEventsService);

                    return true;
                }

                if (importRadio.Checked)
                {
                    // A missing file is reported before the name is checked, so at most one error
                    // message appears per OK click.
                    if (String.IsNullOrEmpty(filePicker.FilePath))
                    {
                        messageBoxService.ShowError("Please select an AsyncAPI file first.", null, null, null);
                        return false;
                    }

                    if (!ValidateDocumentName(importNameTextbox.Text, module))
                    {
                        return false;
                    }

                    try
                    {
                        // Reader failures reach here as BusinessEventsExtensionException, because
                        // ImportService converts AsyncApiReaderException into it.
                        businessEventsService = documentCreatorService.ImportService(model, folderBase, importNameTextbox.Text, filePicker.FilePath);
                    }
                    catch (BusinessEventsExtensionException importException)
                    {
                        messageBoxService.ShowError(importException.Message, null, null, null);
                        return false;
                    }

                    dockingWindowService.TryOpenEditor(businessEventsService);

                    return true;
                }

                return true;
            }
        }

        private bool ValidateDocumentName(string name, IModule module)
        {
            // Any result other than Valid returns false without a message from this method. Only
            // the name conflict below shows one here.
            if (charValidations.CheckAndWarnNotBlankStartsWithLetterAndContainsOnlyLettersDigitsAndUnderscores(name, "Name") is not CharValidations.ValidationResult.Valid)
            {
                return false;
            }

            if (!documentCreatorService.IsDocumentNameAvailable(name, module))
            {
                messageBoxService.ShowInformation("The name " + name + " is already in use", null, null, null);
                return false;
            }

            return true;
        }

        private IModule GetModuleFromFolderBase(IFolderBase folderBase)
        {
            // Throws instead of returning null, so callers always receive a module.
            return modelGenerator.FindModuleForDocument(folderBase) ??
                throw new BusinessEventsExtensionException($"Module not found for provided folderBase");
        }
    }
}
