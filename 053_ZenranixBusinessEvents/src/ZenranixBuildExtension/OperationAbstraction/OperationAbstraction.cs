/*
 * Builds, for a business event service document, its publish and subscribe operations, each paired
 * with the event definition it implements. GetDocumentOperations wraps the service's contract in a
 * DefinitionModel and then runs GetEventOperations once per action. Each run filters the service's
 * operation implementations by their operation text, converted through ToOperationActionEnum. A
 * service that owns its definition keeps every implementation even when no event model matches,
 * while an import-flow service keeps only implementations whose event is allowed for that action.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;

namespace Zenranix.BusinessEvents.ZenranixBuildExtension.OperationAbstraction
{
    public class OperationImplementation : IOperationImplementation
    {
        public string Operation { get; set; }
        public IQualifiedName<IEntity> Entity { get; set; }
        public IQualifiedName<IMicroflow> Microflow { get; set; }
        public IServiceOperation ServiceOperation { get; set; }

        /// <summary>
        /// Reads the operation's fields once, at construction; ServiceOperation keeps the source
        /// object itself.
        /// </summary>
        public OperationImplementation(IServiceOperation operation)
        {
            Operation = operation.Operation;
            Entity = operation.Entity;
            Microflow = operation.Microflow;
            ServiceOperation = operation;
        }
    }

    public class DocumentOperations
    {
        public IDocument Document { get; set; }
        public DefinitionModel ContractFromDocument { get; set; }
        public List<EventOperation> PublishOperations { get; set; }
        public List<EventOperation> SubscribeOperations { get; set; }
        /// <summary>
        /// Lists publish operations first, then subscribe ones; the sequence is lazy, and Concat
        /// throws if either list is null.
        /// </summary>
        public IEnumerable<EventOperation> Operations => PublishOperations.Concat(SubscribeOperations);
    }

    public class EventOperation
    {
        public IOperationImplementation Implementation { get; set; }
        public EventDefinitionModel Model { get; set; }
    }

    public static class OperationActionExtension
    {
        /// <summary>
        /// Case-insensitive mapping, so "Send" gives Publish and "RECEIVE" gives Subscribe; a null
        /// operation makes the switch value null, which falls to the discard arm and throws like
        /// any other unknown text.
        /// </summary>
        public static OperationAction ToOperationActionEnum(this string operation) => operation?.ToLower() switch
        {
            "publish" or "send" => OperationAction.Publish,
            "subscribe" or "receive" => OperationAction.Subscribe,
            _ => throw new InvalidOperationException($"unsupported operation: {operation}"),
        };
    }

    [Export(typeof(IOperationImplementations))]
    public class OperationImplementations : IOperationImplementations
    {
        private readonly IParser parser;

        [ImportingConstructor]
        public OperationImplementations(IParser parser)
        {
            this.parser = parser;
        }

        public DocumentOperations GetDocumentOperations(IDocument document)
        {
            DefinitionModel contractFromDocument;

            // Only IBusinessEventService documents are handled; any other document throws before
            // any operation is read.
            if (document is IBusinessEventService serviceDocument)
            {
                contractFromDocument = new DefinitionModel(serviceDocument);
            }
            else
            {
                throw new NotImplementedException("invalid type");
            }

            // ToList runs both lazy queries here, so an implementation whose operation text is not
            // a known action makes this call throw.
            return new DocumentOperations
            {
                Document = document,
                ContractFromDocument = contractFromDocument,
                PublishOperations = GetEventOperations(document as IBusinessEventService, contractFromDocument, OperationAction.Publish).ToList(),
                SubscribeOperations = GetEventOperations(document as IBusinessEventService, contractFromDocument, OperationAction.Subscribe).ToList(),
            };
        }
        private IEnumerable<EventOperation> GetEventOperations(IBusinessEventService service, DefinitionModel definitionModel, OperationAction action)
        {
            // Ownership is tested before import flow, so a service with both a Definition and a
            // non-empty Document takes this branch.
            if (Utils.IsOwnerOfDefinition(service))
            {
                return service
                    .GetOperationImplementations()
                    .Where(i => i.Operation.ToOperationActionEnum() == action)
                    .Select(i => new EventOperation
                    {
                        Implementation = new OperationImplementation(i),
                        Model = definitionModel.Events.FirstOrDefault(e => i.MessageName == e.EventNameWithoutPrefix)
                    });
            }

            if (Utils.IsImportFlow(service))
            {
                // Subscribe keeps only events with CanSubscribe, and publish keeps only events
                // with CanPublish.
                var allowedEventsForOperation = definitionModel.Events.Where(i => action == OperationAction.Subscribe ? i.CanSubscribe : i.CanPublish);

                return service
                    .GetOperationImplementations()
                    .Where(i => i.Operation.ToOperationActionEnum() == action)
                    .Select(i => new EventOperation
                    {
                        Implementation = new OperationImplementation(i),
                        Model = allowedEventsForOperation.FirstOrDefault(e => i.MessageName == e.EventNameWithoutPrefix)
                    })
                    .Where(i => i.Model != null);
            }

            // Reached by a service with no Definition and a null or empty Document.
            throw new NotImplementedException("invalid document, expected either import flow or definition object");
        }
    }
}
