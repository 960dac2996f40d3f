/*
 * Studio Pro consistency checks for business event services and for calls to the publish Java
 * action. Each check is exported through MEF as a ConsistencyCheckExtension and receives an
 * IModelGenerator through its importing constructor. Check gets one model element plus the whole
 * model. It uses the generator to list the service documents under model.Root, compares the
 * element against them, and yields one ConsistencyError per conflict. The duplicate checks
 * (subscriptions, published entities, service names) cross-match operation implementations or
 * definitions across documents. The other checks validate the element's own entities, module or
 * called Java action.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenranix.StudioPro.ExtensionsAPI.ConsistencyCheck;
using Zenranix.StudioPro.ExtensionsAPI.Services;
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;

namespace Zenranix.BusinessEvents.ZenranixBuildExtension
{

    /// <summary>
    /// Reports events that this service subscribes to when a service document accepted by
    /// Utils.IsImportFlow also subscribes to them on the same channel.
    /// </summary>
    [Export(typeof(ConsistencyCheckExtension<>))]
    public class EventOnlyHasOneSubscription : ConsistencyCheckExtension<IBusinessEventService>
    {
        private readonly IModelGenerator modelGenerator;

        [ImportingConstructor]
        public EventOnlyHasOneSubscription(IModelGenerator modelGenerator)
        {
            this.modelGenerator = modelGenerator;
        }

        public override IEnumerable<ConsistencyError> Check(IBusinessEventService businessEventService, IModel model)
        {
            // A service for which Utils.IsOwnerOfDefinition is false gets no errors at all.
            if (!Utils.IsOwnerOfDefinition(businessEventService))
                yield break;
            foreach (var eventService in this.modelGenerator.GetAllServiceDocuments(model.Root).Where(i => Utils.IsImportFlow(i)))
            {
                foreach (var eventName in Utils.AllEventNamesOfSubscribeOperations(eventService))
                {
                    // The filter keeps only names equal to eventName whose channel is the same in
                    // both services, so the same event name on a different channel is allowed. If
                    // this service lists the name more than once, one error is yielded per
                    // occurrence.
                    foreach (var eventNameServiceName in Utils.AllEventNamesOfSubscribeOperations(businessEventService).Where(i => i == eventName && GetChannelOfEventName(businessEventService, eventName) == GetChannelOfEventName(eventService, eventName)))
                    {           
                        yield return new ConsistencyError($"This app is already subscribed to event '{eventName}' in business event service '{businessEventService.QualifiedName.FullName}', it's not possible to subscribe here as well", eventService, "Subscribe operation");    
                    }
                }
            }
        }

        /// <summary>
        /// The service's definition is parsed again on every call. First throws
        /// InvalidOperationException when no event's EventNameWithoutPrefix equals eventName. The
        /// ?? throw only fires when the matching event has a null Channel.
        /// </summary>
        string GetChannelOfEventName(IBusinessEventService businessEventService, string eventName)
        {
            return new ContractParsing.DefinitionModel(businessEventService).Events.First(i => i.EventNameWithoutPrefix == eventName).Channel ?? throw new BusinessEventsExtensionException($"Event not found in channels of business event service");
        }
    }
    /// <summary>
    /// Flags entities published by this service that another service document also publishes.
    /// </summary>
    [Export(typeof(ConsistencyCheckExtension<>))]
    public class NPEntityBelongsToMaxOneBeDocumentCheck : ConsistencyCheckExtension<IBusinessEventService>
    {
        private readonly IModelGenerator modelGenerator;

        [ImportingConstructor]
        public NPEntityBelongsToMaxOneBeDocumentCheck(IModelGenerator modelGenerator)
        {
            this.modelGenerator = modelGenerator;
        }

        public override IEnumerable<ConsistencyError> Check(IBusinessEventService businessEventService, IModel model)
        {
            // Holds the full names of the entities behind this service's publish operations. If
            // the set is empty there is nothing to compare, so the check stops.
            HashSet<string> usedEntities = businessEventService.GetOperationImplementations().Where(i => i.Operation == "publish")
                .Select(i => i.Entity.FullName).ToHashSet();
            if (!usedEntities.Any())
                yield break;
            // Collects publish entities from every other service document whose full name is in
            // usedEntities. Distinct keeps one entry per entity even when several services repeat
            // it, so each conflicting entity yields a single error here.
            IEnumerable<IQualifiedName<IEntity>> resultDuplicates = this.modelGenerator.GetAllServiceDocuments(model.Root).Except(new[] { businessEventService })
                .SelectMany(d => d.GetOperationImplementations().Where(i => i.Operation == "publish")).Select(i => i.Entity).Where(e => usedEntities.Contains(e.FullName)).Distinct();
            foreach (var duplicatedEntity in resultDuplicates)
            {
                // Attaches the error to this service's own publish implementation for that entity,
                // whose message name is used in the error location.
                var operationImplementation = businessEventService.GetOperationImplementations().Where(i => i.Operation == "publish").First(i => i.Entity.Equals(duplicatedEntity));
                string bingBongs = operationImplementation.MessageName;
                yield return new ConsistencyError("The entity '" + duplicatedEntity.FullName + "' is exposed in multiple Published Business event Services. It can only be exposed in one service as Business event.", operationImplementation, "Business event '" + bingBongs + "'", null, Severity.Error);
            }
        }
    }

    /// <summary>
    /// Checks microflow calls to the Java action named by DummyPublishJavaActionQualifiedName.
    /// </summary>
    [Export(typeof(ConsistencyCheckExtension<>))]
    public class ServiceDocIsPresentForPublishJavaActionChecks : ConsistencyCheckExtension<IJavaActionCallAction>
    {
        private readonly IModelGenerator modelGenerator;

        [ImportingConstructor]
        public ServiceDocIsPresentForPublishJavaActionChecks(IModelGenerator modelGenerator)
        {
            this.modelGenerator = modelGenerator;
        }

        public override IEnumerable<ConsistencyError> Check(IJavaActionCallAction javaActionCallAction, IModel model)
        {
            // Calls to any other Java action are skipped.
            if (javaActionCallAction.JavaAction?.FullName != this.modelGenerator.DummyPublishJavaActionQualifiedName)
                yield break;

            // from model
            var entityType = this.modelGenerator.GetEntityTypeFromDummyJavaActionCall(model, javaActionCallAction);
            // No entity type could be derived from the call, so there is nothing to look up.
            if (entityType is null)
                yield break;

            // from documents
            if (!this.modelGenerator.GetAllServiceDocuments(model.Root).Where(i => !i.Excluded).SelectMany(i => i.GetOperationImplementations()).Where(i => i.Operation == "publish")
                .Any(m => m.Entity.Equals(entityType.EntityName)))
            {
                // Only non-excluded service documents are searched, so an entity published only in
                // an excluded service still gets this error.
                yield return new ConsistencyError("The entity '" + entityType.EntityName.FullName + "' is not published in any Published Business event Service.", javaActionCallAction, "entity");
            }
        }
    }
    
/// <summary>
/// Requires entities of publish operations to inherit from the entity found for
/// BusinessEventMethod.Publish, and entities of subscribe operations to inherit from the one found
/// for Consume.
/// </summary>
[Export(typeof(ConsistencyCheckExtension<>))]
    public class ServiceDocumentEventEntitiesInherit : ConsistencyCheckExtension<IBusinessEventService>
    {
        private readonly IModelGenerator modelGenerator;

        [ImportingConstructor]
        public ServiceDocumentEventEntitiesInherit(IModelGenerator modelGenerator)
        {
            this.modelGenerator = modelGenerator;
        }

        /// <summary>
        /// Check is not an iterator, so both lookups run as soon as it is called and their
        /// exceptions are caught here rather than during enumeration.
        /// </summary>
        public override IEnumerable<ConsistencyError> Check(IBusinessEventService businessEventService, IModel model)
        {
            IEntity entityCausingJavaActionCallAction;
            IEntity entityCausingJavaActionCallAction2;
            // The derived BusinessEventsJavaActionException catch must come before the catch for
            // its base, BusinessEventsModuleException, because C# rejects the reverse order.
            try
            {
                entityCausingJavaActionCallAction = this.modelGenerator.FindBusinessEventEntity(model, ModelGenerator.BusinessEventMethod.Publish);
                entityCausingJavaActionCallAction2 = this.modelGenerator.FindBusinessEventEntity(model, ModelGenerator.BusinessEventMethod.Consume);   
            }
            catch (BusinessEventsJavaActionException e)
            {
                // A Java action parse failure becomes a single error on the service that carries
                // the exception message.
                return new[]
                {
                    new ConsistencyError(e.Message, businessEventService, "-"),
                };
            }
            catch (BusinessEventsModuleException)
            {
                // Any other module error skips the check silently with an empty list.
                return new List<ConsistencyError>();
            }
            
            List<ConsistencyError> consistencyErrors = new List<ConsistencyError>();
            foreach(var operationImpl in businessEventService.GetOperationImplementations())
            {
                IEntity entity = operationImpl.Entity.Resolve();
                // Operations other than "publish" and "subscribe" are not checked.
                if (operationImpl.Operation == "publish" && !ModelGenerator.IsOfGeneralizationType(entity,entityCausingJavaActionCallAction))
                {
                    consistencyErrors.Add(new ConsistencyError($"Entity '{entity.Name}' used for business event '{operationImpl.MessageName}', has to set its generalization to 'BusinessEvents.PublishedBusinessEvent' when used for a published business event in '{businessEventService.QualifiedName}'",
                        entity,
                        "Business event entity",
                        "Generalization"));
                }
                if (operationImpl.Operation == "subscribe" && !ModelGenerator.IsOfGeneralizationType(entity,entityCausingJavaActionCallAction2))
                {
                    consistencyErrors.Add(new ConsistencyError($"Entity '{entity.Name}' used for business event '{operationImpl.MessageName}', has to set its generalization to 'BusinessEvents.ConsumedBusinessEvent' when used for a consumed business event in '{businessEventService.QualifiedName}'",
                        entity,
                        "Business event entity",
                        "Generalization"));
                }
                
            }
            return consistencyErrors;
        }
    }
    /// <summary>
    /// Delegates entirely to ChecksUtils.GetConsistencyErrorForBEModuleAndVersion, passing the
    /// injected generator.
    /// </summary>
    [Export(typeof(ConsistencyCheckExtension<>))]
    public class ServiceDocumentHasCorrectModule : ConsistencyCheckExtension<IBusinessEventService>
    {
        private readonly IModelGenerator modelGenerator;

        [ImportingConstructor]
        public ServiceDocumentHasCorrectModule(IModelGenerator modelGenerator)
        {
            this.modelGenerator = modelGenerator;
        }

        public override IEnumerable<ConsistencyError> Check(IBusinessEventService businessEventService, IModel model)
        {
            return ChecksUtils.GetConsistencyErrorForBEModuleAndVersion(businessEventService, model, this.modelGenerator);
        }
    }
    [Export(typeof(ConsistencyCheckExtension<>))]
    public class ServiceNameIsUniqueChecks : ConsistencyCheckExtension<IBusinessEventService>
    {
        private readonly IModelGenerator modelGenerator;

        [ImportingConstructor]
        public ServiceNameIsUniqueChecks(IModelGenerator modelGenerator)
        {
            this.modelGenerator = modelGenerator;
        }

        public override IEnumerable<ConsistencyError> Check(IBusinessEventService businessEventService, IModel model)
        {
            if (Utils.IsOwnerOfDefinition(businessEventService))
            {
                var serviceName = businessEventService.Definition.ServiceName.Trim();
                // Names are trimmed and compared ignoring case, so " Orders" and "orders" collide.
                // Only other definition-owning documents are compared, and since each of them runs
                // this check too, both documents of a colliding pair report each other.
                var duplicates = this.modelGenerator.GetAllServiceDocuments(model.Root).Except(new[] { businessEventService }).Where(i => Utils.IsOwnerOfDefinition(i)).Where(d => d.Definition.ServiceName.Trim().Equals(serviceName, StringComparison.OrdinalIgnoreCase)).ToList();
                foreach (var duplicate in duplicates)
                { 
                    // Yields one error per duplicate document, each attached to this service's
                    // Service Name field.
                    yield return new ConsistencyError($"Duplicate service name, '{serviceName}' also used in {duplicate.QualifiedName.FullName}.", businessEventService, "Service Name field", "Service Name", Severity.Error); 
                }
            }
        }
    }
}
