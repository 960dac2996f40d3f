/*
 * Shows a modal OK/Cancel dialog that adds a publish or subscribe implementation of one business
 * event to a business event service document. When the user confirms, it writes that
 * implementation into the model inside a single transaction. The dropdown of events drives the
 * rest of the form: each time the selection changes, the description, the proposed entity name and
 * the proposed handler microflow name are recomputed from the newly selected event. The local
 * functions capture the constructor parameters and the selectedEvent field, so they can only run
 * once the dropdown exists. No dialog is shown unless operationAction is Publish or Subscribe.
 */
using System.Collections.Generic;
using System.Linq;
using Eto.Forms;
using Zenranix.BusinessEvents.ZenranixBuildExtension;
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;
using Zenranix.BusinessEvents.SyviNor.EtoComponents;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using Zenranix.StudioPro.ExtensionsAPI.Services;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;
using Zenranix.BusinessEvents.ZenranixBuildExtension.OperationAbstraction;
using Label = Eto.Forms.Label;

namespace Zenranix.BusinessEvents.SyviNor.AsyncApiService.Consumed
{
    public class AddImplementationView
    {
        /// <summary>
        /// Event currently chosen in the dropdown; read by the name helpers and passed to the
        /// service when OK is pressed.
        /// </summary>
        private EventDefinitionModel selectedEvent;
        /// <summary>
        /// These three fields are assigned only after the dropdown is created, so the dropdown's
        /// change handler can find them still null.
        /// </summary>
        private TextBox microflowNameField;
        private TextArea descriptionField;
        private TextBox entityNameField;
        private DropDown eventSelectorDropDown;

        public AddImplementationView(
            Control owner,
            IModel model,
            IBusinessEventService service,
            IEventImplementationService eventImplementationService,
            List<EventDefinitionModel> unsubscribedEvents,
            OperationAction operationAction,
            IAnalyticsService analyticsService,
            IMessageBoxService messageBoxService,
            IModelGenerator modelGenerator,
            IThemeService themeService)
        {
            // The handler ignores its argument and reads the selection back from the dropdown. The
            // null checks cover a change that fires before the text fields below are assigned.
            eventSelectorDropDown = AddEditControls.CreateDropDown(unsubscribedEvents.Select(i => (i, i.EventNameWithoutPrefix)), (i) =>
            {
                selectedEvent = ResolveSelectedEvent();
                if (descriptionField != null)
                {
                    descriptionField.Text = selectedEvent.Description;
                }

                if (entityNameField != null)
                {
                    entityNameField.Text = GetUniqueEntityName();
                }

                if (microflowNameField != null)
                {
                    microflowNameField.Text = GetUniqueDocumentName();
                }
            });
            // Set here as well because the handler may not have run yet, and the field
            // initializers just below read selectedEvent.
            selectedEvent = ResolveSelectedEvent();
            // Read-only because the description comes from the event definition and is only
            // displayed here.
            descriptionField = new TextArea {Text = selectedEvent.Description, ReadOnly = true, BackgroundColor = themeService.InputBoxBackgroundColorReadOnly, TextColor = themeService.DefaultTextColor};
            entityNameField = new TextBox {Text = GetUniqueEntityName()};
            microflowNameField = new TextBox {Text = GetUniqueDocumentName()};

            // The publish form has no microflow field, so only the entity name the user typed is
            // passed on.
            if (operationAction == OperationAction.Publish)
            {
                DialogBuilder.ShowOkCancelDialog(owner, "Add Publish Implementation",
                    new Control[]
                    {
                        AddEditControls.CreateLabelAndControlRow("Business event", eventSelectorDropDown),
                        AddEditControls.CreateLabelAndControlRow("Description", descriptionField),
                        AddEditControls.CreateLabelAndControlRow("Business event entity", entityNameField),
                        AddEditControls.CreateDescription("A business event entity will be created automatically to store the event data."),
                    }, () =>
                    {
                        // Entity and operation creation are committed together, and analytics is
                        // sent only after the commit.
                        using (var transaction = model.StartTransaction("Add publish implementation"))
                        {
                            eventImplementationService.AddPublishEventImplementation(model, selectedEvent, service, entityNameField.Text);
                            transaction.Commit();
                        
                            analyticsService.SendEvent("DNL_CONNECTOR_DB_BUSINESS_EVENT_SERVICE_DOCUMENT_SEND_EVENT_ADDED");
                            return true;
                        }
                    });
            }

            if (operationAction == OperationAction.Subscribe)
            {
                DialogBuilder.ShowOkCancelDialog(owner, "Add Subscribe Implementation",
                    new Control[]
                    {
                        AddEditControls.CreateLabelAndControlRow("Business event", eventSelectorDropDown),
                        AddEditControls.CreateLabelAndControlRow("Description", descriptionField),
                        AddEditControls.CreateLabelAndControlRow("Business event entity", entityNameField),
                        AddEditControls.CreateDescription("A business event entity will be created automatically to store the event data."),
                        AddEditControls.CreateLabelAndControlRow("Handler Microflow Name", microflowNameField),
                        AddEditControls.CreateDescription("A new handler microflow will automatically be created that is triggered when the business event is received. This microflow will have the event data as parameter."),
                    },() =>
                    {
                        // The dialog treats a returned name that differs from the typed one as a
                        // clash with an existing document in the module.
                        var operationMicroflowName = eventImplementationService.GetUniqueDocumentName(microflowNameField.Text,service);
                        
                        if (operationMicroflowName != microflowNameField.Text)
                        {
                            messageBoxService.ShowInformation("The name " + microflowNameField.Text + " is already in use");
                            // Returning false skips the transaction and analytics, so nothing is
                            // created for a clashing name.
                            return false;
                        }

                        using (var transaction = model.StartTransaction("Add subscribe implementation"))
                        {
                            eventImplementationService.AddSubscribeEventImplementation(model, selectedEvent, service, microflowNameField.Text, entityNameField.Text);
                            transaction.Commit();
                        
                            analyticsService.SendEvent("DNL_CONNECTOR_DB_BUSINESS_EVENT_SERVICE_DOCUMENT_RECEIVE_EVENT_ADDED");
                        }
                        
                        return true;
                    });
            }

            // The proposed entity name is the action-specific prefix followed by the event name
            // without its prefix. It is made unique within the domain model of the module that
            // holds the service document.
            string GetUniqueEntityName()
            {
                var domainModel = modelGenerator.FindModuleForDocument(service);
                return ModelGenerator.GetUniqueEntityName(Utils.GetEntityNamePrefix(operationAction)+ selectedEvent.EventNameWithoutPrefix,domainModel.DomainModel);
            }
            
            // Proposes the handler microflow name derived from the event name and makes it unique
            // within the same module.
            string GetUniqueDocumentName()
            {
                return eventImplementationService.GetUniqueDocumentName(ModelGenerator.GetMicroflowNameEventHandler(selectedEvent.EventNameWithoutPrefix),service);
            }

            // Requires a selected ListItem whose Tag holds the EventDefinitionModel passed with
            // that dropdown entry.
            EventDefinitionModel ResolveSelectedEvent()
            {
                return (EventDefinitionModel)((ListItem)eventSelectorDropDown.SelectedValue).Tag;
            }

        }
    }
}
