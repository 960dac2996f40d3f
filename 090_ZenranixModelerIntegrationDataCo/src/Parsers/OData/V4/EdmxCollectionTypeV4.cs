/*
 * Wraps an EDM collection type; ElementType wraps the element type reference anew on each access.
 */
using Zenranix.Common;
using Microsoft.OData.Edm;

namespace Zenranix.Modeler.Integration.DataContract.Parsers.OData.V4
{
	internal class EdmxCollectionTypeV4 : EdmxTypeV4, IEdmxCollectionType
	{
		[NotNull]
		private readonly IEdmCollectionType collectionType;

		public EdmxCollectionTypeV4([NotNull] IEdmModel model, [NotNull] IEdmCollectionType collectionType) : base(model, collectionType) => this.collectionType = collectionType;

		public IEdmxTypeReference ElementType => EdmxTypeReferenceV4.Create(model, collectionType.ElementType);
	}
}
