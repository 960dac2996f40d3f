/*
 * Serves as the base wrapper for OData v4 types. Create chooses the collection, entity or
 * primitive subclass from the runtime type of the library object, and falls back to this plain
 * wrapper.
 */
using System.Diagnostics;
using Microsoft.OData.Edm;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
	[DebuggerDisplay("TypeV4({" + nameof(type) + "})")]
	public class EdmxTypeV4 : IEdmxType
	{
		[NotNull]
		private readonly IEdmType type;

		protected EdmxTypeV4([NotNull] IEdmType type)
		{
			this.type = type;
		}

		internal static EdmxTypeV4 Create([NotNull] IEdmType type)
		{
			switch (type)
			{
				case IEdmCollectionType collectionType:
					return new EdmxCollectionTypeV4(collectionType);
				case IEdmEntityType entityType:
					return new EdmxEntityTypeV4(entityType);
				case IEdmPrimitiveType primitiveType:
					return new EdmxPrimitiveTypeV4(primitiveType);
				default:
					return new EdmxTypeV4(type);
			}
		}

		public override string ToString() => type.ToString();

		/// <summary>
		/// Equality compares the wrapped types' text, so distinct objects that print the same
		/// compare equal; the hash uses the same text. EdmxEntityTypeV4 overrides this and compares
		/// by full name instead.
		/// </summary>
		public override bool Equals(object obj) => obj is EdmxTypeV4 etv && ToString().Equals(etv.type.ToString());

		public override int GetHashCode() => ToString().GetHashCode();
	}
}
