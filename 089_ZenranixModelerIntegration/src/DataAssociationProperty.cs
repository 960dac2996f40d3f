/*
 * Exposes a data association as a plain structural property instead of a navigation property. It
 * is a nullable Int64 named after the association's exposed name and carries the association's
 * description annotations. MetadataProperty.Create chooses this form when the owning service does
 * not publish associations.
 */
using System;
using Microsoft.OData.Edm;

namespace Zenranix.Modeler.Integration
{
    internal class DataAssociationProperty : MetadataProperty
    {
        private readonly DataAssociation dataAssociation;

        public DataAssociationProperty(DataAssociation dataAssociation)
        {
            this.dataAssociation = dataAssociation;
        }

        protected override IHasPublicDocumentation Element => dataAssociation;

        public override Annotated<IEdmStructuralProperty> CreateEdmStructuralProperty(
            IEdmStructuredType declaringType)
        {
            // The association value uses the same nullable 64-bit integer kind that Integer
            // attributes map to.
            IEdmPrimitiveTypeReference typeRef =
                EdmCoreModel.Instance.GetPrimitive(EdmPrimitiveTypeKind.Int64, true);
            IEdmStructuralProperty structuralProperty =
                new EdmStructuralProperty(declaringType, dataAssociation.ExposedName, typeRef);

            return Annotated<IEdmStructuralProperty>.WithDescription(structuralProperty, dataAssociation);
        }
    }
}
