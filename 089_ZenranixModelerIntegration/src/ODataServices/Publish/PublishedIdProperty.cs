/*
 * Exposes a published id as a non-nullable EDM structural property, typed by the primitive factory
 * from the id's data type. The id is always filterable and sortable.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Microsoft.OData.Edm;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{    
    internal class PublishedIdProperty(PublishedId publishedId) : MetadataProperty
    {
        public override PublishedMember Element => publishedId;

        public override bool? IsFilterable => true;

        public override bool? IsSortable => true;

        public override (Annotated<IEdmStructuralProperty> edmStructuralProperty, bool comesFromEnum) CreateEdmStructuralProperty(
            IEdmStructuredType declaringType,
            Func<EnumerationIdentifier, IEdmEnumType> lookupEnumType)
        {
            IEdmPrimitiveTypeReference typeReference = EdmPrimitiveTypeReferenceFactory.Create(publishedId.DataType, false);
            IEdmStructuralProperty property = new EdmStructuralProperty(declaringType, publishedId.ExposedName, typeReference);

            // Besides the description, the property carries an IsAttributeAnnotation built with
            // false, and the tuple returns true as comesFromEnum.
            return (Annotated<IEdmStructuralProperty>.WithDescription(property, publishedId).Append(new IsAttributeAnnotation(property, false)), true);
        }
    }
}
