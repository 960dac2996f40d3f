/*
 * Base wrapper for V4 type references that exposes kind checks, nullability and the referenced
 * definition. Create is the factory that chooses the most specific subclass. Instances compare and
 * hash by the reference's string form rather than by object identity.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Microsoft.OData.Edm;

namespace Zenranix.Modeler.Integration.DataContract.Parsers.OData.V4
{
    internal class EdmxTypeReferenceV4 : EdmxElementV4, IEdmxTypeReference
    {
        [NotNull]
        private readonly IEdmTypeReference typeReference;

        protected EdmxTypeReferenceV4([NotNull] IEdmModel model, [NotNull] IEdmTypeReference typeReference)
            : base(model)
        {
            this.typeReference = typeReference;
        }

        public bool IsLong => typeReference.IsInt64();

        public bool IsCollection => typeReference.IsCollection();

        public bool IsEntity => typeReference.IsEntity();

        public bool IsPrimitive => typeReference.IsPrimitive();

        public bool IsNullable => typeReference.IsNullable;

        public IEdmxType Definition => EdmxTypeV4.Create(model, typeReference.Definition);

        [CanBeNull] public ElementDocumentation Documentation => GetDocumentation(typeReference);

        public override string ToString() => typeReference.ToString();

        public override bool Equals(object obj)
        {
            // Compares string forms, so two distinct references that render alike count as equal;
            // GetHashCode uses the same string to stay consistent with it.
            return obj is EdmxTypeReferenceV4 other && ToString().Equals(other.typeReference.ToString());
        }

        public override int GetHashCode() => ToString().GetHashCode();

        /// <summary>
        /// The checks run in order and the first match wins: string reference, then enum, entity,
        /// collection of entities, complex, and finally the plain wrapper.
        /// </summary>
        internal static IEdmxTypeReference Create([NotNull] IEdmModel model, [NotNull] IEdmTypeReference elementType)
        {
            if (elementType is IEdmStringTypeReference str)
            {
                return new EdmxStringTypeReferenceV4(model, str);
            }

            if (elementType.Definition is IEdmEnumType enumType)
            {
                return new EdmxEnumTypeReferenceV4(model, elementType, enumType);
            }

            if (elementType.Definition is IEdmEntityType entityType)
            {
                return new EdmxEntityTypeReferenceV4(model, elementType, entityType);
            }

            // A collection whose elements are entities is wrapped as an entity reference to the
            // element type. For example, Collection(NS.Order) yields a reference to NS.Order,
            // while the wrapped reference itself stays the collection reference.
            if (elementType.Definition is IEdmCollectionType collectionDef && collectionDef.ElementType?.Definition is IEdmEntityType entityFromCollection)
            {
                return new EdmxEntityTypeReferenceV4(model, elementType, entityFromCollection);
            }

            if (elementType.Definition is IEdmComplexType complexType)
            {
                return new EdmxComplexTypeReferenceV4(model, elementType, complexType);
            }

            return new EdmxTypeReferenceV4(model, elementType);
        }
    }
}
