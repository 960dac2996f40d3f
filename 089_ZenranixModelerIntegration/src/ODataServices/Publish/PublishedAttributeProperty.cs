/*
 * Adapts a published attribute to the metadata property shape used by the EDM builder. It derives
 * update, insert, filter, sort and required flags from the published attribute, then builds an EDM
 * structural property typed from the attribute's type. Strings become Guid or bounded or unbounded
 * Unicode strings, and enumerations become enum references unless exposed as strings. Other types
 * go through the primitive factory, and nullability follows CanBeEmpty.
 */
using System;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Microsoft.OData.Edm;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
    internal class PublishedAttributeProperty(PublishedAttribute publishedAttribute) : MetadataProperty
    {
        public override PublishedMember Element => publishedAttribute;

        /// <summary>
        /// Key attributes can be written on insert but not on update.
        /// </summary>
        public override bool IsUpdatable => !publishedAttribute.PartOfKey && publishedAttribute.GetIsWritable();

        public override bool IsInsertable => publishedAttribute.GetIsWritable();

        public override bool? IsFilterable => publishedAttribute.Filterable;

        public override bool? IsSortable => publishedAttribute.Sortable;

        /// <summary>
        /// Required when the attribute cannot be empty or its entity holds a Required validation
        /// rule for this attribute id, but only without a default value. For example, CanBeEmpty
        /// true with a required rule and an empty default gives true, and the same with default "0"
        /// gives false. A null Attribute makes the rule test false and the default null, so the
        /// result reduces to !CanBeEmpty.
        /// </summary>
        public override bool IsRequired =>
            (!publishedAttribute.CanBeEmpty ||
            publishedAttribute.Attribute?.Container.ValidationRules.Any(v => v.AttributeId == publishedAttribute.AttributeId && v.RuleInfo is RequiredRuleInfo) == true) &&
            string.IsNullOrEmpty(publishedAttribute.Attribute?.GetDefaultValue());

        public override (Annotated<IEdmStructuralProperty> edmStructuralProperty, bool comesFromEnum) CreateEdmStructuralProperty(
            IEdmStructuredType declaringType,
            Func<EnumerationIdentifier, IEdmEnumType> lookupEnumType)
        {
            IEdmStructuralProperty property = new EdmStructuralProperty(declaringType, publishedAttribute.ExposedName, CreateEdmTypeReference(lookupEnumType));
            // Returns false as comesFromEnum and attaches only the description annotation, unlike
            // PublishedIdProperty, which also appends an IsAttributeAnnotation.
            return (Annotated<IEdmStructuralProperty>.WithDescription(property, publishedAttribute), false);
        }

        private IEdmTypeReference CreateEdmTypeReference(Func<EnumerationIdentifier, IEdmEnumType> lookupEnumType)
        {
            // The string check comes first, so StringAsGuid matters only for string attributes. A
            // string of length 200 gives MaxLength 200, while an unlimited string is unbounded
            // with no max length.
            if (publishedAttribute.Attribute.Type is StringAttributeType stringAttributeType)
            {
                if (publishedAttribute.StringAsGuid)
                {
                    return EdmCoreModel.Instance.GetPrimitive(EdmPrimitiveTypeKind.Guid, publishedAttribute.CanBeEmpty);
                }
                IEdmPrimitiveType elementType = EdmCoreModel.Instance.GetPrimitiveType(EdmPrimitiveTypeKind.String);
                return new EdmStringTypeReference(
                    elementType,
                    publishedAttribute.CanBeEmpty,
                    isUnbounded: stringAttributeType.HasUnlimitedLength,
                    maxLength: stringAttributeType.HasUnlimitedLength ? null : stringAttributeType.Length,
                    isUnicode: true
                );
            }

            // With EnumerationAsString set, enumerations skip this branch and reach the primitive
            // factory through DataType. Otherwise lookupEnumType must know the enumeration id.
            if (!publishedAttribute.EnumerationAsString && publishedAttribute.Attribute.Type is EnumerationAttributeType enumerationAttributeType)
            {
                return new EdmEnumTypeReference(lookupEnumType(enumerationAttributeType.EnumerationId), publishedAttribute.CanBeEmpty);
            }

            return EdmPrimitiveTypeReferenceFactory.Create(publishedAttribute.DataType, publishedAttribute.CanBeEmpty);
        }
    }
}
