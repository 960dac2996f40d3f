/*
 * Shared controller behind the event definition dialogs. It holds the model, the message being
 * defined and the open transaction, and a subclass must set the transaction and message before
 * FinishEventDefinition or CancelEventDefinition runs. Adding, editing, deleting and moving
 * attributes change the message and then refresh the attribute grid. The client checkbox handlers
 * write CanPublish and CanSubscribe onto the message, drive the server checkboxes through
 * callbacks and show or hide a single information section. Finishing validates the event name,
 * reconciles the publish and subscribe operation implementations, syncs attributes, commits, runs
 * the onCommit hook, closes the dialog and calls onFinish; cancelling rolls back instead.
 */
namespace Zenranix.BusinessEvents.SyviNor.AsyncApiService.Service;

using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;
using StudioPro.ExtensionsAPI.Services;
using Eto.Forms;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using ZenranixBuildExtension;
using ZenranixBuildExtension.ContractParsing;
using EtoComponents;

public abstract class EventDefinitionControllerBase
{
    protected IModel model;

    protected Action onFinish;

    /// <summary>
    /// The service's other messages, used by ValidateEventName during finishing to keep event names
    /// unique.
    /// </summary>
    protected List<IMessage> allDocumentMessages;

    public List<IServiceOperation> allServiceOperations;

    /// <summary>
    /// Null when no transaction is open. FinishEventDefinition and CancelEventDefinition both clear
    /// it after ending the transaction.
    /// </summary>
    protected ITransaction? transaction;

    protected IEventImplementationService eventImplementationService;

    protected IBusinessEventService document;

    public readonly IEditDefinitionAttributesInSyncService editDefinitionAttributesInSyncService;

    protected readonly IAnalyticsService analyticsService;

    private readonly ICharValidations charValidations;

    private readonly IMessageBoxService messageBoxService;

    public readonly IThemeService ThemeService;

    private readonly ISelectorDialogService selectorDialogService;

    private readonly IModelGenerator modelGenerator;

    /// <summary>
    /// The message the dialog defines; every attribute, checkbox and finish operation acts on it.
    /// </summary>
    public IMessage message { get; set; }

    public IBusinessEventService Document => this.document;

    public EventDefinitionControllerBase(
        IModel model,
        Action onFinish,
        List<IMessage> allDocumentMessages,
        IBusinessEventService document,
        List<IServiceOperation> allServiceOperations,
        ISelectorDialogService selectorDialogService,
        ICharValidations charValidations,
        IMessageBoxService messageBoxService,
        IEditDefinitionAttributesInSyncService editDefinitionAttributesInSyncService,
        IAnalyticsService analyticsService,
        IEventImplementationService eventImplementationService,
        IThemeService themeService,
        IModelGenerator modelGenerator)
    {
        this.model = model;
        this.onFinish = onFinish;
        this.allDocumentMessages = allDocumentMessages;
        this.allServiceOperations = allServiceOperations;
        this.selectorDialogService = selectorDialogService;
        this.charValidations = charValidations;
        this.messageBoxService = messageBoxService;
        this.editDefinitionAttributesInSyncService = editDefinitionAttributesInSyncService;
        this.analyticsService = analyticsService;
        this.eventImplementationService = eventImplementationService;
        this.ThemeService = themeService;
        this.document = document;
        this.modelGenerator = modelGenerator;
    }

    public abstract string ViewTitle { get; }
    public abstract string Step1Description { get; }
    public abstract string Step2Description { get; }

    public void UpdateAttributesGrid(IMessage message, GridView attributesGrid)
    {
        // Every add, edit, delete and move shows its result in the grid by rebinding the data
        // store to the message's current attributes.
        attributesGrid.DataStore = message.GetAttributes();
    }

    public bool ValidateEventName(string potentialNewEventName, IMessage message, List<IMessage> AllDocumentMessages)
    {
        // Compares case-insensitively and skips the message itself, so "OrderPlaced" clashes with
        // an existing "orderplaced" but a message keeps its own name. The uniqueness error is
        // shown here, while the character check only turns NotValid into false.
        if (AllDocumentMessages.Any(i => i != message && string.Equals(i.MessageName, potentialNewEventName, StringComparison.CurrentCultureIgnoreCase)))
        {
            this.messageBoxService.ShowError($"The event name '{potentialNewEventName}' already exists in this service, please choose a different name.");
            return false;
        }
        if (this.charValidations.CheckAndWarnNotBlankStartsWithLetterAndContainsOnlyLettersDigitsAndUnderscores(potentialNewEventName, "The event name") ==
            CharValidations.ValidationResult.NotValid)
        {
            return false;
        }
        return true;
    }

    public void AddAttributeDefinition(Dialog eventDefinitionDialog, GridView attributesGrid)
    {
        // The add dialog gets one callback that refreshes the grid and one that removes a given
        // attribute from the message. The edit dialog below gets a no-op in place of the second.
        var addAttributeView = new AttributeDefinitionViewAdd(
            eventDefinitionDialog,
            this.model,
            this.message,
            () => this.UpdateAttributesGrid(this.message, attributesGrid),
            (attribute) => this.message.RemoveAttribute(attribute),
            document,
            this.ThemeService,
            this.selectorDialogService,
            this.messageBoxService,
            this.charValidations,
            this.modelGenerator
        );
        addAttributeView.ShowDialog();
    }


    public void EditAttributeDefinition(IMessageAttribute attribute, Dialog eventDefinitionDialog, GridView attributesGrid)
    {
        // A null attribute opens no dialog.
        if (attribute == null)
        {
            return;
        }
        var editAttributeView = new AttributeDefinitionViewEdit(eventDefinitionDialog, attribute, this.model, () => this.UpdateAttributesGrid(this.message, attributesGrid), this.message, (_) => { },
            document,
            this.ThemeService,
            this.selectorDialogService,
            this.messageBoxService,
            this.charValidations,
            this.modelGenerator
        );
        editAttributeView.ShowDialog();
    }

    public void DeleteAttributeDefinition(IMessageAttribute attribute, GridView attributesGrid)
    {
        // The attribute is removed from the message at once; the removal becomes permanent only
        // when the transaction commits.
        this.message.RemoveAttribute(attribute);
        this.UpdateAttributesGrid(this.message, attributesGrid);
    }

    public void FinishEventDefinition(Dialog eventDefinitionDialog, bool shouldPublishEvents, bool shouldSubscribeEvents)
    {
        // An invalid name returns here with the transaction still open and the dialog still
        // showing, so the name can be corrected and finishing tried again.
        if (!this.ValidateEventName(this.message.MessageName, this.message, this.allDocumentMessages))
        {
            return;
        }

        // Both lookups run before any change and match on message name and the operation strings
        // "publish" and "subscribe". An implementation is added only when it is wanted and
        // missing, and removed only when it is unwanted and present, so finishing again does not
        // add a second one.
        var publishImplementation = this.document.GetOperationImplementations().FirstOrDefault(operation => operation.MessageName == this.message.MessageName && operation.Operation == "publish");
        var subscribeImplementation = this.document.GetOperationImplementations().FirstOrDefault(operation => operation.MessageName == this.message.MessageName && operation.Operation == "subscribe");

        // A single definition model is built and passed to whichever implementation additions
        // follow; both receive null for their remaining arguments.
        var contractParsingEventDefinition = new ZenranixBuildExtension.ContractParsing.EventDefinitionModel(this.document, this.document.Definition, this.message);


        if (shouldSubscribeEvents && subscribeImplementation == null)
        {
            this.eventImplementationService.AddSubscribeEventImplementation(this.model, contractParsingEventDefinition, this.document, null, null);
        }

        if (shouldPublishEvents && publishImplementation == null)
        {
            this.eventImplementationService.AddPublishEventImplementation(this.model, contractParsingEventDefinition, this.document, null);
        }

        if (!shouldSubscribeEvents && subscribeImplementation != null)
        {
            this.document.RemoveOperationImplementation(subscribeImplementation);
        }

        if (!shouldPublishEvents && publishImplementation != null)
        {
            this.document.RemoveOperationImplementation(publishImplementation);
        }

        // The sync runs before the commit, so its changes are part of the same transaction.
        this.editDefinitionAttributesInSyncService.ForceSyncToEntity(this.model, this.document, this.message);
        // onCommit runs after Commit and sees the committed message. The field is then cleared
        // before the dialog closes, so a later CancelEventDefinition does nothing.
        this.transaction.Commit();
        onCommit();
        this.transaction = null;
        eventDefinitionDialog.Close();
        this.onFinish();
    }

    public void CancelEventDefinition()
    {
        // After a finish or an earlier cancel the transaction is null, so the call returns here
        // without touching the model.
        if (this.transaction == null)
        {
            return;
        }
        // The transaction is rolled back, then disposed, and the field is cleared so the disposed
        // transaction is never used again.
        this.transaction.Rollback();
        this.transaction.Dispose();
        this.transaction = null;
    }

    /// <summary>
    /// Replays the current client state as if the publish checkbox had just been set to its present
    /// value, which brings the server checkboxes, the information section and the done button into
    /// line. For example, publish true and subscribe false calls the server subscribe callback with
    /// (true, false), shows the "only publish" explanation and enables the done button.
    /// </summary>
    public void UpdateCheckBoxes(bool clientPublish, bool clientSubscribe, Action<bool> updateDoneButton, Action<bool?, bool?> updateServerPublishButton, Action<bool?, bool?> updateServerSubscribeButton, StackLayout serviceImplementsLayout)
    {
        this.ClientCheckBoxClicked(clientPublish, clientSubscribe, ChangedCheckbox.ClientPublish, clientPublish, updateDoneButton, updateServerPublishButton, updateServerSubscribeButton, serviceImplementsLayout);
    }

    public void ClientCheckBoxClicked(bool clientPublish, bool clientSubscribe, ChangedCheckbox changed, bool newValue, Action<bool> updateDoneButton, Action<bool?, bool?> updateServerPublishButton, Action<bool?, bool?> updateServerSubscribeButton, StackLayout serviceImplementsLayout)
    {
        // With a null layout the event is ignored completely, including the done button update.
        if (serviceImplementsLayout == null) return;
        switch (changed)
        {
            case ChangedCheckbox.ClientPublish:
                HandleClientPublish(clientSubscribe, newValue, updateServerPublishButton, updateServerSubscribeButton, serviceImplementsLayout);
                UpdateDoneButton(clientPublish, clientSubscribe, changed, newValue, updateDoneButton);
                break;

            case ChangedCheckbox.ClientSubscribe:
                HandleClientSubscribe(clientPublish, newValue, updateServerPublishButton, updateServerSubscribeButton, serviceImplementsLayout);
                UpdateDoneButton(clientPublish, clientSubscribe, changed, newValue, updateDoneButton);
                break;

            // Server checkbox changes go only to UpdateDoneButton, which leaves the button as it
            // is for them.
            case ChangedCheckbox.ServerPublish:
            case ChangedCheckbox.ServerSubscribe:
                UpdateDoneButton(clientPublish, clientSubscribe, changed, newValue, updateDoneButton);
                break;

            // Any value outside the four handled members throws.
            default:
                throw new ArgumentOutOfRangeException(nameof(changed), changed, null);
        }
    }
    private void HandleClientPublish(bool clientSubscribe, bool newValue, Action<bool?, bool?> updateServerPublishButton, Action<bool?, bool?> updateServerSubscribeButton, StackLayout serviceImplementsLayout)
    {
        // The value is written to the message first. The four branches below cover every
        // combination of newValue and clientSubscribe.
        this.message.CanPublish = newValue;
        if (newValue && !clientSubscribe)
        {
            // Publish only means the service must subscribe, so the server subscribe callback gets
            // (true, false) and the explanation is shown.
            updateServerSubscribeButton(true, false);
            this.AddInfoSection(serviceImplementsLayout, "If other apps can only publish this event, this service needs to subscribe to this event.");
        }
        else if (!newValue && clientSubscribe)
        {
            // Subscribe only means the service must publish, so the server publish callback gets
            // (true, false) and the matching explanation is shown.
            updateServerPublishButton(true, false);
            this.AddInfoSection(serviceImplementsLayout, "If other apps can only subscribe to this event, this service needs to implement the publishing of this event.");
        }
        else if (newValue && clientSubscribe)
        {
            // When both are allowed, both server callbacks get (null, true) and the information
            // section is removed.
            updateServerSubscribeButton(null, true);
            updateServerPublishButton(null, true);
            this.RemoveInfoSection(serviceImplementsLayout);
        }
        else if (!newValue && !clientSubscribe)
        {
            // When neither is allowed, only the server subscribe callback is called with (null,
            // true), and the server publish one is left alone.
            updateServerSubscribeButton(null, true);
            this.RemoveInfoSection(serviceImplementsLayout);
        }
    }

    private void HandleClientSubscribe(bool clientPublish, bool newValue, Action<bool?, bool?> updateServerPublishButton, Action<bool?, bool?> updateServerSubscribeButton, StackLayout serviceImplementsLayout)
    {
        // Mirrors HandleClientPublish with the roles swapped. When neither box is set, only the
        // server publish callback gets (null, true).
        this.message.CanSubscribe = newValue;
        if (!clientPublish && newValue)
        {
            updateServerPublishButton(true, false);
            this.AddInfoSection(serviceImplementsLayout, "If other apps can only subscribe to this event, this service needs to implement the publishing of this event.");
        }
        else if (clientPublish && !newValue)
        {
            updateServerSubscribeButton(true, false);
            this.AddInfoSection(serviceImplementsLayout, "If other apps can only publish this event, this service needs to subscribe to this event.");
        }
        else if (clientPublish && newValue)
        {
            updateServerSubscribeButton(null, true);
            updateServerPublishButton(null, true);
            this.RemoveInfoSection(serviceImplementsLayout);
        }
        else if (!clientPublish && !newValue)
        {
            updateServerPublishButton(null, true);
            this.RemoveInfoSection(serviceImplementsLayout);
        }
    }

    private void AddInfoSection(StackLayout serviceImplementsLayout, string message)
    {
        // Adds a section only while no item's control has the ID "informationSection";
        // RemoveInfoSection looks for the same ID.
        if (serviceImplementsLayout.Items.All(i => i.Control.ID != "informationSection"))
        {
            serviceImplementsLayout.Items.Add(this.ThemeService.CreateInformationSection(message, "https://docs.platform.example/appstore/modules/business-events/"));
        }
    }

    private void RemoveInfoSection(StackLayout serviceImplementsLayout)
    {
        // Removes only the first item with that ID; if there is none, nothing happens.
        var informationSectionLayout = serviceImplementsLayout.Items.FirstOrDefault(i => i.Control.ID == "informationSection");
        if (informationSectionLayout != null)
        {
            serviceImplementsLayout.Items.Remove(informationSectionLayout);
        }
    }

    private void UpdateDoneButton(bool clientPublish, bool clientSubscribe, ChangedCheckbox changed, bool newValue, Action<bool> updateDoneButton)
    {
        // In effect, the done button is disabled only when both client checkboxes end up unchecked
        // and is enabled in every other combination. Server checkbox changes leave it untouched.
        switch (changed)
        {
            case ChangedCheckbox.ClientPublish:
                if (!newValue && !clientSubscribe)
                {
                    updateDoneButton(false);
                }
                else if (newValue && !clientSubscribe)
                {
                    updateDoneButton(true);
                }
                else if (newValue && clientSubscribe)
                {
                    updateDoneButton(true);
                }
                else if (!newValue && clientSubscribe)
                {
                    updateDoneButton(true);
                }
                break;

            case ChangedCheckbox.ClientSubscribe:
                if (!clientPublish && !newValue)
                {
                    updateDoneButton(false);
                }
                else if (!clientPublish && newValue)
                {
                    updateDoneButton(true);
                }
                else if (clientPublish && !newValue)
                {
                    updateDoneButton(true);
                }
                else if (clientPublish && newValue)
                {
                    updateDoneButton(true);
                }
                break;

            case ChangedCheckbox.ServerPublish:
            case ChangedCheckbox.ServerSubscribe:
                break;

            default:
                throw new ArgumentOutOfRangeException(nameof(changed), changed, null);
        }
    }

    /// <summary>
    /// The base class does nothing with the action. Subclasses may override this, and the add
    /// controller keeps it empty.
    /// </summary>
    public virtual void EditDialogOnlyAction(Action action)
    {
        // no addional action needed
    }


    /// <summary>
    /// Hook that FinishEventDefinition runs right after the commit and before the dialog closes; it
    /// is empty here.
    /// </summary>
    protected virtual void onCommit()
    {
    }

    /// <summary>
    /// The bounds check uses the list passed in, while the move itself is applied to the message,
    /// and afterMove is left to refresh the display. With [A, B, C], moving B by -1 gives index 0,
    /// so B is removed and reinserted at 0, giving [B, A, C]. Moving C by +1 gives index 3, which
    /// is out of range, so nothing changes.
    /// </summary>
    public void MoveAttribute(List<IMessageAttribute> attributes, IMessageAttribute attribute, int offset, Action afterMove)
    {
        if (attributes == null)
        {
            return;
        }

        var currentIndex = attributes.IndexOf(attribute);
        var newIndex = currentIndex + offset;

        if (newIndex < 0 || newIndex >= attributes.Count)
        {
            return;
        }

        // Removing before inserting still puts a one-step move at newIndex, because newIndex is at
        // most the length of the shortened list.
        this.message.RemoveAttribute(attribute);
        this.message.InsertAttribute(newIndex, attribute);
        afterMove();
    }
}
