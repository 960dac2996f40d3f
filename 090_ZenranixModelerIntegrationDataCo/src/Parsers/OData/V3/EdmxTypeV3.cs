/*
 * Wraps a V3 EDM type definition and acts as the factory for its kind-specific wrappers. Equality
 * and hashing follow the wrapped EDM type, so repeated wrappers of one type compare equal.
 */
using Zenranix.Common;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Microsoft.Data.Edm;

namespace Zenranix.Modeler.Integration.DataContract.Parsers.OData.V3
{
    internal class EdmxTypeV3 : EdmxElementV3, IEdmxType
    {
        [NotNull] private readonly IEdmType type;

        protected EdmxTypeV3([NotNull] IEdmModel model, [NotNull] IEdmType type) : base(model)
        {
            this.type = type;
        }

        [CanBeNull]
        public ElementDocumentation Documentation => GetDocumentation(type);

        public override string ToString() => type.ToString();

        public override bool Equals(object obj)
        {
            return obj is EdmxTypeV3 other && type.Equals(other.type);
        }

        public override int GetHashCode()
        {
            return type.GetHashCode();
        }

        /// <summary>
        /// Tests run in the order collection, entity, primitive. Any other type, such as a complex
        /// or enum type, falls back to this plain wrapper, which adds only documentation.
        /// </summary>
        internal static EdmxTypeV3 Create([NotNull] IEdmModel model, [NotNull] IEdmType type)
        {
            return type switch
            {
                IEdmCollectionType collectionType => new EdmxCollectionTypeV3(model, collectionType),
                IEdmEntityType entityType => new EdmxEntityTypeV3(model, entityType),
                IEdmPrimitiveType primitiveType => new EdmxPrimitiveTypeV3(model, primitiveType),
                _ => new EdmxTypeV3(model, type)
            };
        }
    }
}
