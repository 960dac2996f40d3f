/*
 * Maps a data attribute to an EDM structural property under its exposed name. Nullability comes
 * from the attribute, and its description annotations are attached. String attributes get a string
 * type reference carrying length facets; every other type goes through the shared kind mapping in
 * MetadataProperty.
 */
using System;
using Microsoft.OData.Edm;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration
{
    internal class DataAttributeProperty : MetadataProperty
    {
        private readonly DataAttribute dataAttribute;

        public DataAttributeProperty(DataAttribute dataAttribute)
        {
            this.dataAttribute = dataAttribute;
        }

        protected override IHasPublicDocumentation Element => dataAttribute;

        public override Annotated<IEdmStructuralProperty> CreateEdmStructuralProperty(
            IEdmStructuredType declaringType)
        {
            IEdmStructuralProperty structuralProperty =
                new EdmStructuralProperty(declaringType, dataAttribute.ExposedName, CreateEdmTypeReference());

            return Annotated<IEdmStructuralProperty>.WithDescription(structuralProperty, dataAttribute);
        }

        private IEdmPrimitiveTypeReference CreateEdmTypeReference()
        {
            // Strings are handled before the generic mapping so their length and Unicode facets
            // are kept.
            if (dataAttribute.Attribute.Type is StringAttributeType stringAttributeType)
            {
                IEdmPrimitiveType edmPrimitiveType =
                    EdmCoreModel.Instance.GetPrimitiveType(EdmPrimitiveTypeKind.String);
                // With unlimited length, the maximum stays null and the isUnbounded argument is
                // true. Otherwise, a Length of 200 gives a MaxLength of 200. The final true marks
                // the string as Unicode.
                int? maximumLength =
                    stringAttributeType.HasUnlimitedLength ? null : stringAttributeType.Length;

                return new EdmStringTypeReference(
                    edmPrimitiveType, dataAttribute.IsNillable,
                    stringAttributeType.HasUnlimitedLength, maximumLength, true);
            }

            // All other types use the shared mapping, for example Integer to Int64, and an
            // unsupported kind throws there.
            return EdmCoreModel.Instance.GetPrimitive(CreateEdmPrimitiveTypeKind(dataAttribute.DataType), dataAttribute.IsNillable);
        }
    }
}
