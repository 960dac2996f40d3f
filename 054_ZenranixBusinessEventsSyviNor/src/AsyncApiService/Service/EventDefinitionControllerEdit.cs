/*
 * Drives the edit form of the event-definition dialog for an existing message. It sets the dialog
 * titles and step texts and opens a model transaction named "Edit event definition" as soon as it
 * is constructed. Actions meant only for the edit dialog run at once. When the onCommit hook runs,
 * it sends analytics with the event's name, its publish and subscribe flags and the document id.
 */
namespace Zenranix.BusinessEvents.SyviNor.AsyncApiService.Service;

using System;
using System.Collections.Generic;
using Zenranix.BusinessEvents.ZenranixBuildExtension;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;
using Zenranix.StudioPro.ExtensionsAPI.Services;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;
using SyviNor.EtoComponents;

public class EventDefinitionControllerEdit : EventDefinitionControllerBase
{

    public EventDefinitionControllerEdit(IModel model, IBusinessEventService businessEventService, Action onFinish, List<IMessage> allDocumentMessages, IMessage message, List<IServiceOperation> allServiceOperations,
    ISelectorDialogService selectorDialogService, ICharValidations charValidations, IMessageBoxService messageBoxService, IEditDefinitionAttributesInSyncService editDefinitionAttributesInSyncService, IAnalyticsService analyticsService, IEventImplementationService eventImplementationService, IThemeService themeService
        , IModelGenerator modelGenerator) : base(model, onFinish, allDocumentMessages, businessEventService, allServiceOperations, selectorDialogService,
            charValidations, messageBoxService, editDefinitionAttributesInSyncService, analyticsService, eventImplementationService, themeService, modelGenerator)
    {
        // Keeps the message being edited, because onCommit later reads its MessageName, CanPublish
        // and CanSubscribe.
        this.message = message;
        // The transaction is opened in the constructor, so it exists before any edit is made
        // through this controller.
        StartEditTransaction(model);
    }

    public override string ViewTitle => "Edit Business Event";

    public override string Step1Description => "Step 1: Edit what information is included in this business event";
    public override string Step2Description => "Step 2: Edit what other apps can do and what this service will implement";

    public void StartEditTransaction(IModel model)
    {
        transaction = model.StartTransaction("Edit event definition");
    }

    /// <summary>
    /// In the edit controller, actions limited to the edit dialog are always allowed, so the action
    /// runs straight away.
    /// </summary>
    public override void EditDialogOnlyAction(Action action)
    {
        action.Invoke();
    }

    protected override void onCommit()
    {
        // The flags are sent as bool.ToString() values, so a publishable event reports "True" and
        // one that is not reports "False".
        analyticsService.SendEvent("DNL_CONNECTOR_DB_BUSINESS_EVENT_SERVICE_DOCUMENT_EVENT_UPDATED", new Dictionary<string, string>
                {
                    { "event_name", message.MessageName },
                    { "other_apps_allowed_to_publish", message.CanPublish.ToString() },
                    { "other_apps_allowed_to_subscribe", message.CanSubscribe.ToString() },
                    { "document_id", document.Id }
                });
    }
}
