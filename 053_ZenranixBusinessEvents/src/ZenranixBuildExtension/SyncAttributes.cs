/*
 * Compares the attributes of a business event's message definition with those of a domain-model
 * entity and yields one OutOfSyncEntity for each mismatch. Each result carries a description and
 * two alternative repairs that run against an IModel. The check is an iterator, so the entity is
 * resolved only when enumeration starts. The repair lambdas look up the message definition again
 * only when they are invoked. Mismatches come out in a fixed order: entity-only attributes,
 * event-only attributes, different type classes, different string max lengths, then different
 * enumeration documents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing.AttributeTypeModels;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;

namespace Zenranix.BusinessEvents.ZenranixBuildExtension
{
    public class SyncAttributes
    {
        /// <summary>
        /// Thrown from the repair lambdas when the message or one of its attributes cannot be
        /// found, so the failure appears when a repair is applied, not while the check runs.
        /// </summary>
        public class SyncAttributesException : Exception
        {
            public SyncAttributesException(string str) : base(str)
            {
            }
        }

        /// <summary>
        /// Wraps the raw message in an EventDefinitionModel built from the service's current
        /// definition, then delegates to the overload below.
        /// </summary>
        public static IEnumerable<OutOfSyncEntity> CheckAttributesForBusinessEventInSync(
            IBusinessEventService service,
            IMessage businessEvent,
            IQualifiedName<IEntity> entityReference
        )
        {
            return CheckAttributesForBusinessEventInSync(
                service,
                new EventDefinitionModel(service, service.Definition, businessEvent),
                entityReference
            );
        }

        public static IEnumerable<OutOfSyncEntity>
            CheckAttributesForBusinessEventInSync(IBusinessEventService service,
                EventDefinitionModel eventDefinitionModel, IQualifiedName<IEntity> entityReference)
        {
            var entity = entityReference.Resolve();
            // An entity reference that does not resolve produces an empty sequence rather than an
            // error.
            if (entity == null)
            {
                yield break;
            }

            var eventAttributes = eventDefinitionModel.AttributeList;
            var entityAttributes = entity.GetAttributes();

            // Matches MessageName against EventNameWithoutPrefix, but the error text uses
            // EventName. A null Definition falls through the null-conditional chain to the same
            // throw as a missing message.
            IMessage GetEventDefinition()
            {
                return service.Definition
                           ?.GetChannels()
                           .SelectMany(i => i.GetMessages())
                           .FirstOrDefault(i => i.MessageName == eventDefinitionModel.EventNameWithoutPrefix) ??
                       throw new SyncAttributesException("no definition for " + eventDefinitionModel.EventName);
            }

            // Resolves the message again on every call and throws if no attribute has the
            // requested name.
            IMessageAttribute GetMessageAttribute(AttributeDefinitionModel attribute)
            {
                return GetEventDefinition().GetAttributes()
                           .FirstOrDefault(i => i.AttributeName == attribute.Name) ??
                       throw new SyncAttributesException("attribute not found");
            }
            
            // Names are compared with exact string equality. An entity attribute missing from the
            // event can be repaired either by copying it into the message or by deleting it from
            // the entity.
            foreach (var att in entityAttributes //business event does not have the attribute in the entity
                         .Where(i => !eventAttributes.Any(k => k.Name == i.Name)))
            {
                yield return new OutOfSyncEntity(
                    $"The attribute '{att.Name}' is not defined in the Business Event.",
                    $"Add '{att.Name}' attribute to the Business Event",
                    model => GetEventDefinition().AddAttribute(CreateAttributeFromEntity(model, att)),
                    $"Remove the '{att.Name}' attribute from the entity",
                    model => entity.RemoveAttribute(att),
                    true
                );
            }

            // Materialized so the Except below and the loop both work on one fixed list.
            var entityAttributesWithoutEventAttributes = eventAttributes
                .Where(i => !entityAttributes.Any(k => k.Name == i.Name))
                .ToList();
            foreach (var att in entityAttributesWithoutEventAttributes) // entity does not have the attribute in the business event
            {
                yield return new OutOfSyncEntity(
                    $"The Business Events attribute '{att.Name}' is not present on the entity.",
                    $"Remove attribute '{att.Name}' from the Business Event",
                    model => GetEventDefinition().RemoveAttribute(GetMessageAttribute(att)),
                    $"Add the attribute '{att.Name}' to the entity",
                    model => EntityGenerator.AddAttributeToEntity(model, entity, att),
                    true
                );
            }

            // Builds a tuple for each event attribute that also exists on the entity. Item1 wraps
            // the entity attribute as an AttributeDefinitionModel, Item2 is the raw entity
            // attribute and Item3 is the event attribute.
            var existingAttributes = eventAttributes
                .Except(entityAttributesWithoutEventAttributes)
                .Select(eventAtt =>
                {
                    var att = entityAttributes.FirstOrDefault(i => i.Name == eventAtt.Name);
                    return (new AttributeDefinitionModel(att), att, eventAtt);
                })
                .Where(i => i.Item1 != null)
                .ToList();


            // Only the runtime classes of the type models are compared. A pair that differs here
            // cannot also match the string or enumeration checks, because those checks need both
            // sides to be the same class. The last argument is taken from the event-side type's
            // IsSupportedForBusinessEvents instead of being the constant true used by the other
            // checks.
            foreach (var att in existingAttributes.Where(att =>
                         att.Item3.Type.GetType() != att.Item1.Type.GetType()))
            {
                yield return new OutOfSyncEntity(
                    $"The attribute '{att.Item1.Name}' of the business Event has a different type on the entity.",
                    $"Change the attribute '{att.Item1.Name}' of the business event to {att.Item1.Type.DisplayName}",
                    model => att.Item3.SetType(model, model.Copy(att.Item2.Type)),
                    $"Change the attribute '{att.Item1.Name}' of the Entity to {att.Item3.Type.DisplayName}",
                    model => att.Item1.SetType(model, att.Item3.Type),
                    att.Item3.Type.IsSupportedForBusinessEvents
                );
            }

            // Because of GetValueOrDefault, a missing max length counts as 0. For example, null
            // against 0 is not reported, but null against 200 is.
            foreach (var att in existingAttributes.Where(att =>
                         att.Item1.Type is StringTypeModel bee && att.Item3.Type is StringTypeModel ee &&
                         bee.MaxLength.GetValueOrDefault() != ee.MaxLength.GetValueOrDefault()))
            {
                yield return new OutOfSyncEntity(
                    $"The max length of the attribute '{att.Item1.Name}' is different between the business event and the entity.",
                    $"Set the max length of the attribute '{att.Item1.Name}' of the business event to {((StringTypeModel)att.Item1.Type).MaxLengthDescription}",
                    model => att.Item3.SetType(model, att.Item1.Type),
                    $"Set the max length of the attribute '{att.Item1.Name}' of the Entity to {((StringTypeModel)att.Item3.Type).MaxLengthDescription}",
                    model => att.Item1.SetType(model, att.Item3.Type),
                    true
                );
            }

            // Enumeration documents are compared by FullName only, so two different documents that
            // share a full name would not be reported.
            foreach (var att in existingAttributes.Where(att =>
                         att.Item1.Type is EnumerationTypeModel bee && att.Item3.Type is EnumerationTypeModel ee &&
                         bee.EnumerationDocument.FullName != ee.EnumerationDocument.FullName))
            {
                yield return new OutOfSyncEntity(
                    $"The used enumeration document of the attribute '{att.Item1.Name}' is different between the business event and the entity.",
                    $"Set the enumeration document of the attribute '{att.Item1.Name}' of the business event to {((EnumerationTypeModel)att.Item1.Type).EnumerationDocument.FullName}",
                    model => att.Item3.SetType(model, att.Item1.Type),
                    $"Set the enumeration document of the attribute '{att.Item1.Name}' of the Entity to {((EnumerationTypeModel)att.Item3.Type).EnumerationDocument.FullName}",
                    model => att.Item1.SetType(model, att.Item3.Type),
                    true
                );
            }
        }

        /// <summary>
        /// Builds a new message attribute from the entity attribute, copying its type into the
        /// model. For enumeration types it also stores a snapshot of the resolved enumeration
        /// through SyncEnums.
        /// </summary>
        private static IMessageAttribute CreateAttributeFromEntity(IModel model, IAttribute entityAttribute)
        {
            var att = model.Create<IMessageAttribute>();
            att.AttributeName = entityAttribute.Name;
            att.Description = entityAttribute.Documentation;
            att.AttributeType = model.Copy(entityAttribute.Type);
            if (entityAttribute.Type is IEnumerationAttributeType enumType)
            {
                SyncEnums.StoreEnumerationSnapshot(model, att, enumType.Enumeration.Resolve());
            }

            return att;
        }
    }
}
