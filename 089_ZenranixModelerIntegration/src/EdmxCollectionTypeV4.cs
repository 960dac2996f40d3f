/*
 * Wraps an OData v4 collection type so the modeler can read its element type; the base class keeps
 * the same wrapped object.
 */
using System.Diagnostics;
using Microsoft.OData.Edm;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
	[DebuggerDisplay("CollectionTypeV4({" + nameof(collectionType) + "})")]
	public class EdmxCollectionTypeV4 : EdmxTypeV4, IEdmxCollectionType
	{
		[NotNull]
		private readonly IEdmCollectionType collectionType;

		public EdmxCollectionTypeV4([NotNull] IEdmCollectionType collectionType)
			: base(collectionType)
		{
			this.collectionType = collectionType;
		}

		/// <summary>
		/// Builds a new reference wrapper on every read, and picks the string subclass when the
		/// element is a string reference.
		/// </summary>
		public IEdmxTypeReference ElementType => EdmxTypeReferenceV4.Create(collectionType.ElementType);
	}
}
