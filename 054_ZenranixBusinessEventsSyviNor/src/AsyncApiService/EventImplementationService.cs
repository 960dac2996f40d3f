/*
 * Creates business event implementations in the model. A publish implementation is a business
 * event entity plus a service operation that names it; a subscribe implementation also adds a
 * handler microflow that receives that entity. Each action has a short overload that looks up the
 * module owning the service document and a free spot in its domain model, then delegates to the
 * full overload. The full overloads build the entity first, then the operation, and finally attach
 * the operation to the document. They open no transaction themselves; the dialog in this program
 * calls them inside one.
 */
using System.ComponentModel.Composition;
using Zenranix.BusinessEvents.ZenranixBuildExtension;
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using static Zenranix.BusinessEvents.ZenranixBuildExtension.ModelGenerator;
using Zenranix.BusinessEvents.ZenranixBuildExtension.OperationAbstraction;

namespace Zenranix.BusinessEvents.SyviNor.AsyncApiService
{
    /// <summary>
    /// Exported through MEF under its interface, with both generators supplied by the importing
    /// constructor.
    /// </summary>
    [Export(typeof(IEventImplementationService))]
    public class EventImplementationService : IEventImplementationService
    {
        private readonly IEntityGenerator entityGenerator;
        private readonly IModelGenerator modelGenerator;

        [ImportingConstructor]
        public EventImplementationService(IEntityGenerator entityGenerator, IModelGenerator modelGenerator)
        {
            this.entityGenerator = entityGenerator;
            this.modelGenerator = modelGenerator;
        }

        public void AddPublishEventImplementation(
            IModel model,
            EventDefinitionModel message,
            IBusinessEventService document,
            string entityName = null)
        {
            // The entity goes into the domain model of the module that contains the service
            // document.
            var domainModel = modelGenerator.FindModuleForDocument(document);
            Location availableLocationForEntityInDomainModel =
                entityGenerator.GetAvailableLocationForEntityInDomainModel(domainModel.DomainModel);
            AddPublishEventImplementation(model, message, document, domainModel.DomainModel,
                availableLocationForEntityInDomainModel, entityName);
        }

        public void AddPublishEventImplementation(IModel model, EventDefinitionModel message,
            IBusinessEventService document, IDomainModel domainModel, Location domainModelLocation,
            string entityName = null)
        {
            try
            {

                var entityNamePrefix = Utils.GetEntityNamePrefix(OperationAction.Publish);
                // The existing business event entity for the publish method is looked up across
                // the model and handed to the entity generator together with the event's
                // attributes.
                var defaultEntity = modelGenerator.FindBusinessEventEntity(model,
                    BusinessEventMethod.Publish);
                // A null entityName falls back to the publish prefix plus the event name without
                // its prefix.
                var createdEntity = entityGenerator.AddBusinessEventEntity(model, domainModel,
                    entityName ?? entityNamePrefix + message.EventNameWithoutPrefix, message.AttributeList,
                    domainModelLocation, defaultEntity);


                // The operation records the event name and the entity's qualified name, so it
                // refers to the entity by name.
                IServiceOperation operationImplementation = model.Create<IServiceOperation>();
                operationImplementation.MessageName = message.EventNameWithoutPrefix;
                operationImplementation.Entity = createdEntity.QualifiedName;
                // Stored in lower case, the form the checks compare against (Utils.AllEventNamesOfSubscribeOperations).
                operationImplementation.Operation = Utils.PublishOperationType;
                document.AddOperationImplementation(operationImplementation);
            }
            catch (BusinessEventsModuleException exception)
            {
                Utils.ShowBusinessEventsModuleException(exception);
            }
        }

        /// <summary>
        /// Uniqueness is checked against the module that contains the service document. The dialog
        /// treats any returned name other than proposedName as a clash.
        /// </summary>
        public string GetUniqueDocumentName(string proposedName, IBusinessEventService service)
        {
            return ModelGenerator.GetUniqueDocumentName(proposedName, modelGenerator.FindModuleForDocument(service));
        }

        public void AddSubscribeEventImplementation(IModel model, EventDefinitionModel message,
            IBusinessEventService document, string microflowName = null, string entityName = null)
        {
            // Same lookup as the publish overload: owning module first, then a free location in
            // its domain model.
            var module = modelGenerator.FindModuleForDocument(document);
            Location availableLocationForEntityInDomainModel =
                entityGenerator.GetAvailableLocationForEntityInDomainModel(module.DomainModel);
            AddSubscribeEventImplementation(model, message, document, module.DomainModel,
                availableLocationForEntityInDomainModel, microflowName, entityName);
        }

        /// <summary>
        /// Returns the created handler microflow, or null when a BusinessEventsModuleException was
        /// caught and shown.
        /// </summary>
        public IMicroflow AddSubscribeEventImplementation(IModel model, EventDefinitionModel message, IBusinessEventService document, IDomainModel domainModel, Location domainModelLocation, string microflowName = null, string entityName = null)
        {
            try
            {
                var entityNamePrefix = Utils.GetEntityNamePrefix(OperationAction.Subscribe);
                // Uses the consume-side business event entity, which matches the subscribe
                // direction.
                var defaultEntity = modelGenerator.FindBusinessEventEntity(model, BusinessEventMethod.Consume);
                var createdEntity = entityGenerator.AddBusinessEventEntity(
                    model, 
                    domainModel, 
                    entityName ?? entityNamePrefix + message.EventNameWithoutPrefix, 
                    message.AttributeList, 
                    domainModelLocation, 
                    defaultEntity);


                // A null or empty name falls back to the handler name derived from the event name,
                // the same name the dialog proposes before uniqueness.
                if (string.IsNullOrEmpty(microflowName))
                {
                    microflowName = ModelGenerator.GetMicroflowNameEventHandler(message.EventNameWithoutPrefix);
                }
                // Made unique here again, so a name the dialog has already checked passes through
                // unchanged, while a taken name is replaced by the unique variant.
                var uniqueMicroflowName = GetUniqueDocumentName(microflowName, document);

                IMicroflow handlerMicroflow;
                // The handler microflow is created in the same container as the service document,
                // which must be a module or folder.
                if (document.Container is IFolderBase folderBase)
                {
                    handlerMicroflow = modelGenerator.AddBusinessEventHandlerMicroflow(model, folderBase, createdEntity, uniqueMicroflowName);
                }
                else
                {
                    // This exception type is not the one caught below, so it propagates to the
                    // caller. By this point the entity above has already been added.
                    throw new BusinessEventsExtensionException("Business events service document not part of a module or folder");
                }

                // Besides the event name and entity, a subscribe operation also points at its
                // handler microflow by qualified name.
                IServiceOperation operationImplementation = model.Create<IServiceOperation>();
                operationImplementation.MessageName = message.EventNameWithoutPrefix;
                operationImplementation.Microflow = handlerMicroflow.QualifiedName;
                operationImplementation.Entity = createdEntity.QualifiedName;
                operationImplementation.Operation = Utils.SubscribeOperationType;
                document.AddOperationImplementation(operationImplementation);

                return handlerMicroflow;
            }
            catch (BusinessEventsModuleException exception)
            {
                Utils.ShowBusinessEventsModuleException(exception);
            }

            return null;
        }
    }
}
