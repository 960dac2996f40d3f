/*
 * Decides whether EDMX properties can be imported, and turns supported ones into domain attributes
 * and OData key parts. A navigation property is supported only when it has a partner and both ends
 * target entity types that some entity set exposes. Any other property needs a type that
 * ToAttributeType can convert and must pass the model's IsKeepInContent check. CreateAttribute
 * adds an Attr to the domain entity and an ODataAttribute that maps the EDMX name to it.
 * ToODataKeyParts builds key parts with entity-side names that are unique within the key.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.DomainModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Integration
{
    public static class EdmxPropertyExtensions
    {
        public static Result IsSupported(this IEdmxProperty property, IEdmxModel model)
        {
            if (property is IEdmxNavigationProperty associationEnd)
            {
                if (associationEnd.Partner == null)
                {
                    return Result.Failure("There is no navigation property on the other side of this association");
                }

                // This end is checked first and its own failure message is returned. The partner
                // is checked next, and its failure is reported with a separate message.
                var result = associationEnd.IsNavigationPropertySupported(model);
                if (result.Failed)
                {
                    return result;
                }

                var otherAssociationEndIsSupported = associationEnd.Partner.IsNavigationPropertySupported(model);
                if (otherAssociationEndIsSupported.Failed)
                {
                    return Result.Failure($"The other side of this association ({ associationEnd.Target.Name }.{ associationEnd.Partner.Name }) is not supported");
                }

                return Result.Success();
            }

            return property.IsSupportedAsAttribute(model);
        }

        private static Result IsNavigationPropertySupported(this IEdmxNavigationProperty property, IEdmxModel model)
        {
            if (property is IEdmxNavigationProperty navProp)
            {
                // The target entity type must be the element type of at least one entity set in
                // the model, compared with Equals.
                var entitySetFound = model.EntitySets().Any(set => set.ElementType.Equals(navProp.Target));
                if (!entitySetFound)
                {
                    return Result.Failure($"The target entity ({ navProp.Target.Name }) does not have an entity set");
                }
            }
            return Result.Success();
        }

        private static Result IsSupportedAsAttribute(this IEdmxProperty property, IEdmxModel model)
        {
            // Navigation properties always fail here, so they are never turned into attributes. A
            // null factory means the type cannot be converted.
            if (property is IEdmxNavigationProperty || property.Type.ToAttributeType() == null)
            {
                return Result.Failure("The type of this attribute is not supported");
            }
            if (!model.IsKeepInContent(property))
            {
                return Result.Failure("This attribute is not in the content, which is not supported");
            }

            return Result.Success();
        }

        public static Attr CreateAttribute(this IEdmxProperty property, ODataEntity oDataEntity, IEdmxModel model)
        {
            // Returns null when the property is unsupported or when the model does not treat it as
            // an attribute, so callers must expect null.
            if (property.IsSupportedAsAttribute(model).Failed || !model.IsAttribute(property))
            {
                return null;
            }

            var entity = oDataEntity.Entity;

            // The name is made unique against the entity's current attribute names, so a second
            // property named "Name" gets a different name. The ODataAttribute keeps the original
            // EDMX name for mapping back to the service.
            var attributeName = NameProviderUtil.UniqueName(property.Name, entity.Attributes.Select(a => a.Name).ToList());
            var getType = property.Type.ToAttributeType();

            // The attribute is created without a type because the type factory needs the attribute
            // as its container. The support check above ensures getType is not null.
            var attribute = new Attr(entity, attributeName, null);
            attribute.Type = getType(attribute);
            entity.AddAttribute(attribute);

            var odataAttribute = new ODataAttribute(oDataEntity)
            {
                Name = property.Name,
                AttributeId = attribute.Identifier
            };
            oDataEntity.Attributes.Add(odataAttribute);

            return attribute;
        }

        public static bool AssumeZenranixID(this IEdmxProperty property)
        {
            // Matches only a property named exactly "ID" with a long type. A null property gives
            // false.
            return property?.Name == "ID" && property.Type.IsLong;
        }

        /// <summary>
        /// Parts are created lazily, while the caller enumerates the sequence.
        /// </summary>
        public static IEnumerable<ODataKeyPart> ToODataKeyParts(this IEnumerable<IEdmxProperty> properties, ODataKey container)
        {
            // Names are tracked per call, so EntityKeyPartName values are unique within one key
            // only, while Name keeps each original property name.
            var existing = new List<string>();

            foreach (var property in properties)
            {
                var uniqueName = NameProviderUtil.UniqueName(property.Name, existing);
                existing.Add(uniqueName);
                var result = new ODataKeyPart(container) { Name = property.Name, EntityKeyPartName = uniqueName };
                var attrType = property.Type.ToAttributeType();
                // A key property whose type cannot be converted keeps its Type unset.
                if (attrType != null)
                {
                    result.Type = attrType(result);
                }

                yield return result;
            }
        }
    }
}
