/*
 * Wraps a V3 EDM type reference. It answers the shape questions (long, collection, entity,
 * primitive) through EdmTypeSemantics and hands out the referenced type via EdmxTypeV3.Create.
 * Instances come from Create, which chooses the string subclass when needed.
 */
using Zenranix.Common;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Microsoft.Data.Edm;

namespace Zenranix.Modeler.Integration.DataContract.Parsers.OData.V3
{
    internal class EdmxTypeReferenceV3 : EdmxElementV3, IEdmxTypeReference
    {
        [NotNull] private readonly IEdmTypeReference typeReference;

        protected EdmxTypeReferenceV3([NotNull] IEdmModel model, [NotNull] IEdmTypeReference typeReference) : base(model)
        {
            this.typeReference = typeReference;
        }

        /// <summary>
        /// These checks run against the EDM reference on each read; nothing is cached.
        /// </summary>
        public bool IsLong => EdmTypeSemantics.IsInt64(typeReference);

        public bool IsCollection => EdmTypeSemantics.IsCollection(typeReference);

        public bool IsEntity => EdmTypeSemantics.IsEntity(typeReference);

        public bool IsPrimitive => EdmTypeSemantics.IsPrimitive(typeReference);

        public bool IsNullable => typeReference.IsNullable;

        /// <summary>
        /// Builds a new EdmxTypeV3 wrapper on each read, chosen by the runtime kind of the
        /// definition.
        /// </summary>
        public IEdmxType Definition => EdmxTypeV3.Create(model, typeReference.Definition);

        [CanBeNull]
        public ElementDocumentation Documentation => GetDocumentation(typeReference);

        public override string ToString() => typeReference.ToString();

        /// <summary>
        /// Equality and hash follow the wrapped reference, so separate wrappers of one reference
        /// match.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is EdmxTypeReferenceV3 other && typeReference.Equals(other.typeReference);
        }

        public override int GetHashCode()
        {
            return typeReference.GetHashCode();
        }

        /// <summary>
        /// For example, an Edm.String reference yields EdmxStringTypeReferenceV3, while an Int32
        /// reference yields this base class.
        /// </summary>
        internal static IEdmxTypeReference Create([NotNull] IEdmModel model, [NotNull] IEdmTypeReference elementType)
        {
            return elementType switch
            {
                IEdmStringTypeReference stringTypeReference => new EdmxStringTypeReferenceV3(model, stringTypeReference),
                _ => new EdmxTypeReferenceV3(model, elementType),
            };
        }
    }
}
