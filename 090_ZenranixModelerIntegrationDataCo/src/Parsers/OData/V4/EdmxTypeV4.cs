/*
 * Base wrapper for V4 EDM types, with a factory that picks a subclass for collection, entity and
 * primitive types and falls back to this class for any other type. Equality and hashing use the
 * type's string form.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Microsoft.OData.Edm;

namespace Zenranix.Modeler.Integration.DataContract.Parsers.OData.V4
{
    internal class EdmxTypeV4 : EdmxElementV4, IEdmxType
    {
        [NotNull]
        private readonly IEdmType type;

        protected EdmxTypeV4([NotNull] IEdmModel model, [NotNull] IEdmType type)
            : base(model)
        {
            this.type = type;
        }

        [CanBeNull]
        public ElementDocumentation Documentation => GetDocumentation(type);

        public override string ToString() => type.ToString();

        public override bool Equals(object obj)
        {
            // Compares ToString results, so any two wrappers with the same text form count as
            // equal, even across subclasses.
            return obj is EdmxTypeV4 other && ToString().Equals(other.ToString());
        }

        public override int GetHashCode() => ToString().GetHashCode();

        /// <summary>
        /// The pattern cases are tested from the top down; a type that matches none of them, such
        /// as a complex or enum type, gets the plain EdmxTypeV4 wrapper.
        /// </summary>
        internal static EdmxTypeV4 Create([NotNull] IEdmModel model, [NotNull] IEdmType type)
        {
            switch (type)
            {
                case IEdmCollectionType collectionType:
                    return new EdmxCollectionTypeV4(model, collectionType);
                case IEdmEntityType entityType:
                    return new EdmxEntityTypeV4(model, entityType);
                case IEdmPrimitiveType primitiveType:
                    return new EdmxPrimitiveTypeV4(model, primitiveType);
                default:
                    return new EdmxTypeV4(model, type);
            }
        }
    }
}
