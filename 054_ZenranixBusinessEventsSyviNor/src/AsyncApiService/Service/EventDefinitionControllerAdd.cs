/*
 * Runs the event definition dialog in add mode. Construction opens a model transaction and, inside
 * it, creates a channel that holds a new message with a unique "Event"-based name. It then adds
 * the channel to the service definition, so everything the dialog later edits belongs to that
 * transaction until the base class commits it or rolls it back.
 */
namespace Zenranix.BusinessEvents.SyviNor.AsyncApiService.Service;

using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;
using EtoComponents;
using StudioPro.ExtensionsAPI.Services;
using ZenranixBuildExtension;

public class EventDefinitionControllerAdd : EventDefinitionControllerBase
{
    public EventDefinitionControllerAdd(
        StudioPro.ExtensionsAPI.Model.IModel model,
        StudioPro.ExtensionsAPI.Model.BusinessEvents.IBusinessEventService businessEventService,
        Action onFinish,
        List<StudioPro.ExtensionsAPI.Model.BusinessEvents.IMessage> allDocumentMessages,
        List<StudioPro.ExtensionsAPI.Model.BusinessEvents.IServiceOperation> allServiceOperations,
        ISelectorDialogService selectorDialogService,
        ICharValidations charValidations,
        IMessageBoxService messageBoxService,
        IEditDefinitionAttributesInSyncService editDefinitionAttributesInSyncService,
        IAnalyticsService analyticsService,
        IEventImplementationService eventImplementationService,
        IThemeService themeService,
        IModelGenerator modelGenerator)
        : base(model, onFinish, allDocumentMessages, businessEventService, allServiceOperations, selectorDialogService, charValidations, messageBoxService, editDefinitionAttributesInSyncService, analyticsService, eventImplementationService, themeService, modelGenerator)
    {
        // The base constructor has already run, so the transaction and the message are set only
        // here. Until this call returns, the message property is unset.
        this.StartAddTransaction(model, businessEventService);
    }

    public override string ViewTitle => "Add Business Event";

    public override string Step1Description => "Step 1: Define what information is included in this event";

    public override string Step2Description => "Step 2: Define what other apps can do and what this service will implement";

    public void StartAddTransaction(StudioPro.ExtensionsAPI.Model.IModel model, StudioPro.ExtensionsAPI.Model.BusinessEvents.IBusinessEventService businessEventService)
    {
        this.transaction = model.StartTransaction("Create event definition");
        var channel = model.Create<StudioPro.ExtensionsAPI.Model.BusinessEvents.IChannel>();
        this.message = model.Create<StudioPro.ExtensionsAPI.Model.BusinessEvents.IMessage>();
        this.message.MessageName = ModelGenerator.GetUniqueEventName("Event", businessEventService);
        // The "N" format gives 32 hex digits without hyphens, so each new channel gets a distinct
        // name.
        channel.ChannelName = Guid.NewGuid().ToString("N");
        channel.AddMessage(this.message);

        // The channel is added last, after the message is already attached to it.
        businessEventService.Definition.AddChannel(channel);
    }

    /// <summary>
    /// Ignores the action, so nothing passed through this method runs in add mode.
    /// </summary>
    public override void EditDialogOnlyAction(Action action)
    {
        // no addional action needed
    }

    /// <summary>
    /// The base class calls this right after the transaction commits. The reported event name, the
    /// publish and subscribe flags (as "True" or "False") and the document id are therefore the
    /// committed values.
    /// </summary>
    protected override void onCommit()
    {
        this.analyticsService.SendEvent("DNL_CONNECTOR_DB_BUSINESS_EVENT_SERVICE_DOCUMENT_EVENT_CREATED", new Dictionary<string, string>
        {
            {"event_name", this.message.MessageName},
            {"other_apps_allowed_to_publish", this.message.CanPublish.ToString()},
            {"other_apps_allowed_to_subscribe", this.message.CanSubscribe.ToString()},
            {"document_id", this.Document.Id}
        });
    }
}
