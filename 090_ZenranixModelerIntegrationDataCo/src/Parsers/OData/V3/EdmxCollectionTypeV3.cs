/*
 * Wraps a V3 EDM collection type so callers reach its element type through the shared Edmx schema
 * interfaces, using the model held by the base class.
 */
using Zenranix.Common;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Microsoft.Data.Edm;

namespace Zenranix.Modeler.Integration.DataContract.Parsers.OData.V3
{
    internal class EdmxCollectionTypeV3 : EdmxTypeV3, IEdmxCollectionType
    {
        [NotNull]
        private readonly IEdmCollectionType collectionType;

        public EdmxCollectionTypeV3([NotNull] IEdmModel model, [NotNull] IEdmCollectionType collectionType)
            : base(model, collectionType)
        {
            this.collectionType = collectionType;
        }

        /// <summary>
        /// Each read calls the factory again rather than caching a wrapper.
        /// </summary>
        public IEdmxTypeReference ElementType => EdmxTypeReferenceV3.Create(model, collectionType.ElementType);
    }
}
