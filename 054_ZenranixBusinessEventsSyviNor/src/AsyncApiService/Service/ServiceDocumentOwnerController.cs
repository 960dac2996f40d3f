/*
 * Editor controller for a business event service document that owns its definition. It passes the
 * definition's name, summary, description and prefix straight through to the definition, exports
 * the definition as an AsyncAPI YAML file, and builds the controllers for adding and editing
 * events. Events reach the UI as EventDefinitionModel objects, and they are mapped back to
 * IMessage by name through EditableMessages. Attribute changes are each wrapped in a model
 * transaction. First the entity-sync conflict prompt must allow the change. Add and edit then keep
 * their transaction open while a dialog is shown, committing it in the finish callback or rolling
 * it back in the cancel callback. Delete and move commit their transaction at once. After add,
 * edit and delete the entity is re-synced and the attributes grid is refreshed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Eto.Forms;
using Eto.Drawing;

using Zenranix.BusinessEvents.ZenranixBuildExtension;
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;
using Zenranix.BusinessEvents.SyviNor.EtoComponents;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;
using Zenranix.StudioPro.ExtensionsAPI.Services;
using Zenranix.BusinessEvents.SyviNor.AsyncApiContract;

namespace Zenranix.BusinessEvents.SyviNor.AsyncApiService.Service
{
    /// <summary>
    /// Created only for documents whose Definition is set, which the constructor asserts.
    /// </summary>
    internal class ServiceDocumentOwnerController : ServiceDocumentController
    {
        /// <summary>
        /// The definition is read once at construction, and all later reads and writes go through
        /// this cached reference.
        /// </summary>
        private readonly IBusinessEventDefinition definition;
        IEditDefinitionAttributesInSyncService editDefinitionAttributesInSyncService;
        IBusinessEventService businessEventService;
        IMessageBoxService messageBoxService;
        ISelectorDialogService selectorDialogService;
        IEventImplementationService eventImplementationService;
        IThemeService themeService;
        ICharValidations charValidations;
        IAnalyticsService analyticsService;
        AsyncApiContract.IExport export;
        IModelGenerator modelGenerator;

        public ServiceDocumentOwnerController(IModel model, IBusinessEventService serviceDocument, IEditDefinitionAttributesInSyncService editDefinitionAttributesInSyncService, IMessageBoxService messageBoxService, IDockingWindowService dockingWindowService, IFindResultsPaneService findResultsPaneService, ISelectorDialogService selectorDialogService, ICharValidations charValidations, IAnalyticsService analyticsService, AsyncApiContract.IExport export, IAppService appService, IEventImplementationService eventImplementationService, IThemeService themeService, IModelGenerator modelGenerator) : base(model, serviceDocument, dockingWindowService, findResultsPaneService, selectorDialogService, analyticsService, appService, themeService, modelGenerator)
        {
            // The assertion comes before the value is cached, so a document without a definition
            // fails here instead of at first use.
            Assert.IsNotNull(serviceDocument.Definition, "Definition");
            definition = serviceDocument.Definition;
            // This is a second reference to the service document passed to the base constructor;
            // the edit-attribute dialog receives it, while the add-attribute dialog receives
            // document.
            businessEventService = serviceDocument;
            this.editDefinitionAttributesInSyncService = editDefinitionAttributesInSyncService;
            this.messageBoxService = messageBoxService;
            this.selectorDialogService = selectorDialogService;
            this.eventImplementationService = eventImplementationService;
            this.themeService = themeService;
            this.charValidations = charValidations;
            this.analyticsService = analyticsService;
            this.export = export;
            this.modelGenerator = modelGenerator;
        }

        /// <summary>
        /// One message per channel: the first message of each channel is taken as the event, and a
        /// channel with no messages is skipped here.
        /// </summary>
        public IEnumerable<IMessage> EditableMessages => definition.GetChannels().Select(channel => channel.GetMessages().FirstOrDefault()).Where(message => message != null);
        public override bool CanEditDefinition => true;
        /// <summary>
        /// A new DefinitionModel is built on every access, so each read reflects the document as it
        /// is at that moment.
        /// </summary>
        protected override DefinitionModel DefinitionModel => new DefinitionModel(document);

        /// <summary>
        /// The setters write straight into the definition object, and this class starts no
        /// transaction around them.
        /// </summary>
        public override string ServiceName
        {
            get => definition.ServiceName;
            set => definition.ServiceName = value;
        }
        public override string Summary
        {
            get => definition.Summary;
            set => definition.Summary = value;
        }
        public override string Description
        {
            get => definition.Description;
            set => definition.Description = value;
        }
        public override string EventNamePrefix
        {
            get => definition.EventNamePrefix;
            set => definition.EventNamePrefix = value;
        }

        /// <summary>
        /// Publish and subscribe both list every event of the definition model, each taken from a
        /// separately built model.
        /// </summary>
        public override IEnumerable<EventDefinitionModel> EventsForPublish => DefinitionModel.Events;

        public override IEnumerable<EventDefinitionModel> EventsForSubscribe => DefinitionModel.Events;

        /// <summary>
        /// Every exception thrown between the guard and the success message, including a failed
        /// file write, is caught and shown only as an error box.
        /// </summary>
        public void ExportContract()
        {
            try
            {
                // The export goes ahead only if at least one editable message can be published or
                // subscribed. With no channels, or only messages where both flags are false, Any
                // is false and the error is shown.
                if (!EditableMessages.Any(i => i.CanSubscribe || i.CanPublish))
                {
                    messageBoxService.ShowError("There are no Business Events to export.");
                    return;
                }

                var documentModel = new DefinitionModel(document);
                var asyncApiModel = export.GenerateAsyncApiModel(documentModel);
                var serializedModel = export.SerializeAsyncApiModelToYaml(asyncApiModel);

                // The suggested name adds a fixed suffix to the service name, for example "Orders"
                // becomes "Orders_AsyncApiDocument.yaml".
                var saveFileDialog = new SaveFileDialog
                {
                    Title = "Export To...",
                    FileName = ServiceName + "_AsyncApiDocument.yaml"
                };
                saveFileDialog.Filters.Add(new FileFilter("YAML file", ".yaml"));

                // If the save dialog is cancelled, the method returns without writing a file and
                // without sending the analytics event.
                if (saveFileDialog.ShowDialog(null) != DialogResult.Ok)
                {
                    return;
                }

                // File.WriteAllText replaces any existing file at the chosen path.
                File.WriteAllText(saveFileDialog.FileName, serializedModel);

                analyticsService.SendEvent("DNL_CONNECTOR_DB_BUSINESS_EVENT_SERVICE_DOCUMENT_EXPORTED_ASYNCAPI_CONTRACT", null);
                messageBoxService.ShowInformation("AsyncApi document successfully exported to: " + saveFileDialog.FileName);
            }
            catch (Exception e)
            {
                messageBoxService.ShowError(e.Message);
            }
        }

        public EventDefinitionControllerEdit CreateEventEditController(EventDefinitionModel eventDefinition, Action onFinish)
        {
            // The controller receives list copies of the editable messages and of the operations,
            // subscribe operations first and then publish ones. EventDefinitionToMessage throws if
            // no message matches the event.
            return new EventDefinitionControllerEdit(
                model,
                document,
                onFinish,
                EditableMessages.ToList(),
                EventDefinitionToMessage(eventDefinition),
                SubscribeOperations.Concat(PublishOperations).ToList(),
                selectorDialogService,
                charValidations,
                messageBoxService,
                editDefinitionAttributesInSyncService,
                analyticsService,
                eventImplementationService,
                themeService,
                modelGenerator);
        }

        public EventDefinitionControllerAdd CreateEventAddController(Action onFinish)
        {
            // This is the same setup as the edit controller, except that no existing message is
            // passed, since the event is still to be created.
            return new EventDefinitionControllerAdd(
                model,
                document,
                onFinish,
                EditableMessages.ToList(),
                SubscribeOperations.Concat(PublishOperations).ToList(),
                selectorDialogService,
                charValidations,
                messageBoxService,
                editDefinitionAttributesInSyncService,
                analyticsService,
                eventImplementationService,
                themeService,
                modelGenerator);
        }

        public void DeleteEventChannelAndOperations(EventDefinitionModel eventDefinition)
        {
            // Throws before the transaction starts if no editable message matches the event.
            var message = EventDefinitionToMessage(eventDefinition);
            using (var transaction = model.StartTransaction("Delete event"))
            {
                // The channel removed is the first one whose messages contain the message. First
                // throws if no channel holds it, and the using block then disposes the uncommitted
                // transaction.
                definition.RemoveChannel(definition.GetChannels().First(channel => channel.GetMessages().Contains(message)));

                // Remove operationImplementations
                foreach (var operation in document.GetOperationImplementations().Where(i => i.MessageName == message.MessageName).ToList())
                {
                    // The implementations were copied with ToList before the loop, so removing
                    // them does not change the sequence being enumerated. Every implementation
                    // whose MessageName matches is removed, not just one.
                    document.RemoveOperationImplementation(operation);
                }

                // The analytics event, holding the event name and document id, is sent only after
                // the commit has succeeded.
                transaction.Commit();
                var attribute = new Dictionary<string, string>()
                    {
                        { "event_name", message.MessageName },
                        { "document_id", document.Id }
                    };
                analyticsService.SendEvent("DNL_CONNECTOR_DB_BUSINESS_EVENT_SERVICE_DOCUMENT_EVENT_DELETED", attribute);
            }
        }

        /// <summary>
        /// The event's name without its prefix must equal a message name exactly. The first match
        /// in channel order is returned, and First throws InvalidOperationException when nothing
        /// matches.
        /// </summary>
        public IMessage EventDefinitionToMessage(EventDefinitionModel eventDefinitionModel)
        {
            return EditableMessages.First(i => i.MessageName == eventDefinitionModel.EventNameWithoutPrefix);
        }

        /// <summary>
        /// The message is wrapped again in a fresh model so the refreshed grid shows its current
        /// attributes.
        /// </summary>
        EventDefinitionModel MessageToEventDefinition(IMessage message)
        {
            return new EventDefinitionModel(document, document.Definition, message);
        }

        /// <summary>
        /// The attribute is found by exact name within the event's message, taking the first match;
        /// an unknown name throws.
        /// </summary>
        IMessageAttribute ModelToAttribute(AttributeDefinitionModel attributeModel, EventDefinitionModel eventModel)
        {
            return EventDefinitionToMessage(eventModel).GetAttributes().First(i => i.AttributeName == attributeModel.Name);
        }

        public void AddAttributeDefinition(Control eventDefinitionDialog, Action<EventDefinitionModel> refreshAttributesGrid, EventDefinitionModel eventDefinition)
        {
            var message = EventDefinitionToMessage(eventDefinition);
            // A false result from the conflict prompt ends the method before any transaction or
            // dialog is created. The refresh callback passed in lets the prompt update the grid
            // itself.
            var promptCancel = editDefinitionAttributesInSyncService.PromptForEntitySyncConflicts(eventDefinitionDialog, model, document, message, () => refreshAttributesGrid(MessageToEventDefinition(message)));
            if (!promptCancel)
            {
                return;
            }

            // transactions are here, because we want to discard them when cancelled
            var transaction = model.StartTransaction("Add new attribute definition");
            // The add view's constructor creates the new attribute on the message. Because the
            // transaction is already open at that point, a rollback on cancel removes the
            // attribute again.
            var attributeDialog = new AttributeDefinitionViewAdd(eventDefinitionDialog, model, message,
                () =>
                {
                    // The entity is synced before the commit, so the attribute and the entity
                    // change are committed together.
                    editDefinitionAttributesInSyncService.ForceSyncToEntity(model, document, message);
                    transaction.Commit();
                    transaction.Dispose();
                    // The grid is refreshed only after the commit and dispose, from a model
                    // rebuilt out of the updated message.
                    refreshAttributesGrid(MessageToEventDefinition(message));
                },
                _ =>
                {
                    // The attribute passed to the cancel callback is ignored; the rollback
                    // discards everything done in the transaction.
                    transaction.Rollback();
                    transaction.Dispose();
                },
                document,
                themeService,
                selectorDialogService,
                messageBoxService,
                charValidations,
                modelGenerator);
            // The transaction stays open until either the finish or the cancel callback ends it.
            attributeDialog.ShowDialog();
        }

        public void EditAttributeDefinition(AttributeDefinitionModel attribute, Control eventDefinitionDialog, Action<EventDefinitionModel> refreshAttributesGrid, EventDefinitionModel eventDefinition)
        {
            // A null attribute, for example when no row is selected, returns before the conflict
            // prompt is shown.
            if (attribute == null)
            {
                return;
            }
            var message = EventDefinitionToMessage(eventDefinition);
            var promptCancel = editDefinitionAttributesInSyncService.PromptForEntitySyncConflicts(eventDefinitionDialog, model, document, message, () => refreshAttributesGrid(MessageToEventDefinition(message)));
            if (!promptCancel)
            {
                return;
            }

            // The attribute is looked up before the transaction starts, so a name mismatch
            // throws without leaving a transaction open.
            var messageAttribute = ModelToAttribute(attribute, eventDefinition);
            // transactions are here, because we want to discard them when cancelled
            var transaction = model.StartTransaction("Edit attribute definition");
            // Any changes the edit view makes to messageAttribute happen inside the open
            // transaction, so a cancel rolls them back.
            var attributeDialog = new AttributeDefinitionViewEdit(eventDefinitionDialog, messageAttribute, model,
                () =>
                {
                    editDefinitionAttributesInSyncService.ForceSyncToEntity(model, document, message);
                    transaction.Commit();
                    transaction.Dispose();
                    refreshAttributesGrid(MessageToEventDefinition(message));
                },
                message,
                _ =>
                {
                    transaction.Rollback();
                    transaction.Dispose();
                },
                businessEventService,
                themeService,
                selectorDialogService,
                messageBoxService,
                charValidations,
                modelGenerator);
            attributeDialog.ShowDialog();
        }

        public void DeleteAttributeDefinition(Control eventDefinitionDialog, AttributeDefinitionModel attributeModel, Action<EventDefinitionModel> refreshAttributesGrid, EventDefinitionModel eventDefinition)
        {
            var message = EventDefinitionToMessage(eventDefinition);
            var promptCancel = editDefinitionAttributesInSyncService.PromptForEntitySyncConflicts(eventDefinitionDialog, model, document, message, () => refreshAttributesGrid(MessageToEventDefinition(message)));
            if (!promptCancel)
            {
                return;
            }
            // The lookup happens before the transaction, so an unknown attribute name throws
            // without opening one.
            var attribute = ModelToAttribute(attributeModel, eventDefinition);
            // No dialog is involved here, so the removal, the entity sync and the commit all run
            // in a single using block.
            using (var transaction = model.StartTransaction("Remove attribute definition"))
            {
                message.RemoveAttribute(attribute);
                editDefinitionAttributesInSyncService.ForceSyncToEntity(model, document, message);
                transaction.Commit();
            }
            // The refresh runs after the transaction has been committed and disposed.
            refreshAttributesGrid(MessageToEventDefinition(message));
        }

        /// <summary>
        /// The offset is a signed index shift. For attributes [a, b, c], moving b by -1 gives index
        /// 0: removing b leaves [a, c], and inserting at 0 gives [b, a, c].
        /// </summary>
        public void MoveAttribute(AttributeDefinitionModel attributeModel, EventDefinitionModel eventDefinition, int offset, Action afterMove)
        {
            // A null attribute or event returns before any lookup, so no exception is thrown and
            // nothing changes.
            if (attributeModel == null || eventDefinition == null)
            {
                return;
            }
            var message = EventDefinitionToMessage(eventDefinition);
            var attribute = ModelToAttribute(attributeModel, eventDefinition);
            var attributesList = message.GetAttributes().ToList();
            var newIndex = attributesList.IndexOf(attribute) + offset;
            // A target outside the list is a silent no-op. With [a, b, c], moving c by +1 gives
            // index 3, which is not less than 3, so nothing happens and afterMove is not called.
            if (newIndex < 0 || newIndex >= attributesList.Count)
            {
                return;
            }
            using (var transaction = model.StartTransaction("Move attribute"))
            {
                // The attribute is removed before it is inserted, so newIndex counts positions in
                // the shortened list. This still places the attribute at the requested final
                // position: moving a by +1 removes it to give [b, c], and inserting at 1 gives [b,
                // a, c].
                message.RemoveAttribute(attribute);
                message.InsertAttribute(newIndex, attribute);
                transaction.Commit();
                // afterMove runs only after a successful commit, still inside the using block.
                afterMove();
            }
        }
    }
}
