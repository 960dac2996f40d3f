/*
 * Shows a dialog for one subscribed business event in which only the handler microflow can be
 * changed; the name, description and entity are read-only. The constructor builds every control
 * and keeps the chosen microflow in a local variable. The select button and the OK callback share
 * that variable through their closures. The controller is asked to write the change only when OK
 * is pressed after a different microflow was picked.
 */
using Eto.Forms;
using Zenranix.BusinessEvents.ZenranixBuildExtension;
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;
using Zenranix.BusinessEvents.SyviNor.EtoComponents;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;

namespace Zenranix.BusinessEvents.SyviNor.AsyncApiService.Service;

#pragma warning disable CA1859 // Use concrete types when possible for improved performance
#pragma warning disable CA1860 // Avoid using 'Enumerable.Any()' extension method

internal class EditSubscribeOperationView
{
    public EditSubscribeOperationView(Control owner, IServiceOperation subscribeOperation, ServiceDocumentController controller, IDockingWindowService dockingWindowService, ISelectorDialogService selectorService, IThemeService themeService)
    {
        // Starts as the operation's current handler, which may be null. The select button replaces
        // it, and the OK callback compares it with the original.
        IQualifiedName<IMicroflow>? selectedMicroflow = subscribeOperation.Microflow;
        TextBox eventNameControl = new() { Text = subscribeOperation.MessageName, ID = "EventName", BackgroundColor = themeService.InputBoxBackgroundColorReadOnly, ShowBorder = true, ReadOnly = true, TextColor = themeService.DefaultTextColor };
        TextBox eventEntityControl = new() { Text = subscribeOperation.Entity.Name, ID = "EntityName", ShowBorder = true, ReadOnly = true, BackgroundColor = themeService.InputBoxBackgroundColorReadOnly, TextColor = themeService.DefaultTextColor };
        TextBox microflowNameControl = new() { Text = subscribeOperation.Microflow?.Name, ID = "Microflow", ShowBorder = true, ReadOnly = true, BackgroundColor = themeService.InputBoxBackgroundColorReadOnly, TextColor = themeService.DefaultTextColor };
        // Looked up as for published events, but in the controller's subscribe list, matching the
        // name without prefix to the message name. No match leaves the text empty.
        TextArea subscribeOperationDescriptionControl = new() { Text = controller.EventsForSubscribe.FirstOrDefault(i => i.EventNameWithoutPrefix == subscribeOperation.MessageName)?.Description, ReadOnly = true, BackgroundColor = themeService.InputBoxBackgroundColorReadOnly, TextColor = themeService.DefaultTextColor };
        IEntity? entity = subscribeOperation.Entity.Resolve();

        DialogBuilder.ShowOkCancelDialog(owner, $"Subscribe to '{subscribeOperation.MessageName}'",
        [
            AddEditControls.CreateLabelAndControlRow("Business event", eventNameControl),
            AddEditControls.CreateLabelAndControlRow("Description", subscribeOperationDescriptionControl),
            AddEditControls.CreateLabelAndControlRowWithShowButton("Business event entity", eventEntityControl, () =>
            {
                if (entity == null)
                {
                    return;
                }
                if (controller.model.Root.GetDomainModelOfEntity(entity) is IDomainModel domainModel)
                {
                    dockingWindowService.TryOpenEditor(domainModel, entity);
                }
            }),
            AddEditControls.CreateDescription("Business event entity stores the event data."),
            AddEditControls.CreateLabelAndControlRowWithSelectAndShowButton("Handler microflow", microflowNameControl, async () =>
            {
                // The selector opens on the controller's document with the current handler
                // preselected. Setting AllowNone to false keeps an empty choice from being
                // offered.
                var options = new DocumentSelectorDialogOptions<IMicroflow>(controller.document, subscribeOperation.Microflow?.Resolve()) { AllowNone = false };
                var result = await selectorService.SelectDocumentAsync(options);

                // A cancelled or empty result leaves both the stored choice and the text box
                // unchanged.
                if (!result.IsCanceled && result.Selection != null)
                {
                    selectedMicroflow = result.Selection.QualifiedName;

                    microflowNameControl.Text = result.Selection.QualifiedName.Name;
                }
            }, () =>
            {
                // Opens the microflow stored on the operation, not one picked in this dialog
                // before OK.
                if (subscribeOperation.Microflow?.Resolve() is IMicroflow microflow)
                {
                    dockingWindowService.TryOpenEditor(microflow, null);
                }
            }),
            AddEditControls.CreateDescription("The handler microflow will be triggered when the business event is received. ")
        ], () =>
        {
            // IQualifiedName is an interface, so this compares references. If the selector was
            // never used or was always cancelled, the reference is still the original one and no
            // edit is made.
            if (selectedMicroflow != subscribeOperation.Microflow)
            {
                controller.EditSubscribeOperation(subscribeOperation, selectedMicroflow);
            }
            // Returned in every case, whether or not an edit was made.
            return true;
        });
    }
}
