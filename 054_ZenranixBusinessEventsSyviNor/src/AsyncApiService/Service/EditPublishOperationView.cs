/*
 * Shows a read-only dialog for one published business event with its name, its description and its
 * entity. The entity row has buttons that open the entity in its domain model editor or list its
 * usages, and a warning is added when no microflow publishes the event. All work happens in the
 * constructor, which builds the controls from the operation, the controller's publish list and
 * theme colours, then hands them to the dialog helper. The instance keeps no state, and nothing is
 * written back.
 */
using Eto.Forms;
using Zenranix.BusinessEvents.ZenranixBuildExtension;
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;
using Zenranix.BusinessEvents.SyviNor.EtoComponents;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;

namespace Zenranix.BusinessEvents.SyviNor.AsyncApiService.Service;

#pragma warning disable CA1859 // Use concrete types when possible for improved performance
#pragma warning disable CA1860 // Avoid using 'Enumerable.Any()' extension method

internal class EditPublishOperationView
{
    public EditPublishOperationView(Control owner, IServiceOperation PublishOperation, ServiceDocumentController controller, IDockingWindowService dockingWindowService, IFindResultsPaneService findResultsPaneService, IThemeService themeService, IModelGenerator modelGenerator)
    {
        TextBox publishOperationNameControl = new() { Text = PublishOperation.MessageName, ID = "EventName", ShowBorder = true, ReadOnly = true, BackgroundColor = themeService.InputBoxBackgroundColorReadOnly, TextColor = themeService.DefaultTextColor };
        TextBox publishOperationEntityControl = new() { Text = PublishOperation.Entity.Name, ID = "EntityName", ShowBorder = true, ReadOnly = true, BackgroundColor = themeService.InputBoxBackgroundColorReadOnly, TextColor = themeService.DefaultTextColor };
        // The description comes from the first event in the controller's publish list whose name
        // without prefix equals the operation's message name. If no event matches, the text area
        // stays empty.
        TextArea publishOperationDescriptionControl = new() { Text = controller.EventsForPublish.FirstOrDefault(i => i.EventNameWithoutPrefix == PublishOperation.MessageName)?.Description, ReadOnly = true, BackgroundColor = themeService.InputBoxBackgroundColorReadOnly, TextColor = themeService.DefaultTextColor };
        // The entity is resolved once here and captured by both button handlers, so they act on
        // the entity as it was when the dialog opened. A null result makes both buttons do
        // nothing.
        IEntity? entity = PublishOperation.Entity.Resolve();
        List<Control> EditPublishOperationControls =
        [
            AddEditControls.CreateLabelAndControlRow("Business event", publishOperationNameControl),
            AddEditControls.CreateLabelAndControlRow("Description", publishOperationDescriptionControl),
            AddEditControls.CreateLabelAndControlRowWithShowAndFindUsagesButton("Business event entity", publishOperationEntityControl, () =>
            {
                if (entity == null)
                {
                    return;
                }
                // The editor opens only when the model root can find the domain model that owns
                // the entity.
                if (controller.model.Root.GetDomainModelOfEntity(entity) is IDomainModel domainModel)
                {
                    dockingWindowService.TryOpenEditor(domainModel, entity);
                }
            }, () =>
            {
                if (entity == null)
                {
                    return;
                }
                findResultsPaneService.ShowUsagesOf(entity);
            }),
            AddEditControls.CreateDescription("Business event entity stores the event data.")
        ];
        // A count of zero or less appends the warning as the last row, stretched to the full
        // width.
        if (modelGenerator.CountMicroflowsPublishingBusinessEvent(controller.model, PublishOperation) <= 0)
        {
            EditPublishOperationControls.Add(new StackLayout
            {
                Items = { new StackLayoutItem(themeService.CreateWarningSection("In order for other apps to receive this business event, at least one microflow should use this PublishedBusinessEvent entity to publish this business event.", "https://docs.zenranix.com/appstore/modules/business-events/"), true) },
                HorizontalContentAlignment = HorizontalAlignment.Stretch
            });
        }
        // The OK callback changes nothing and only returns true, because every field shown is
        // read-only.
        DialogBuilder.ShowOkCancelDialog(owner, $"Publish '{PublishOperation.MessageName}'", EditPublishOperationControls, () => { return true; });
    }
}
