using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
    using System;
    using Microsoft.Data.Edm;
    using Microsoft.Data.Edm.Library;
    using Utility;

    /// <inheritdoc />
    public class EdmxCollectionTypeV3 : EdmxTypeV3, IEdmxCollectionType
    {
        /// <summary>
        /// Wraps a V3 collection type. The element type is re-wrapped on each access.
        /// </summary>
        [NotNull]
        private readonly IEdmCollectionType collectionType;

        /// <summary>
        /// Initializes a new instance of the <see cref="EdmxCollectionTypeV3"/> class.
        /// </summary>
        /// <param name="collectionType">Type of the collection.</param>
        public EdmxCollectionTypeV3([NotNull] IEdmCollectionType collectionType) : base(collectionType)
        {
            this.collectionType = collectionType;
        }

        /// <inheritdoc />
        public IEdmxTypeReference ElementType => EdmxTypeReferenceV3.Create(collectionType.ElementType);
    }
}
