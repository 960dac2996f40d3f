/*
 * Serves as the base wrapper for OData v3 types. Create chooses the collection, entity or
 * primitive subclass from the runtime type of the library object, and falls back to this plain
 * wrapper. Equality and hashing defer to the wrapped type object.
 */
using System.Diagnostics;
using Microsoft.Data.Edm;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
	[DebuggerDisplay("TypeV3({" + nameof(type) + "})")]
	public class EdmxTypeV3 : IEdmxType
	{
		[NotNull]
		private readonly IEdmType type;

		protected EdmxTypeV3([NotNull] IEdmType type)
		{
			this.type = type;
		}

		/// <summary>
		/// The callers here reach this through a type reference's Definition, so every definition
		/// gets the most specific wrapper.
		/// </summary>
		internal static EdmxTypeV3 Create([NotNull] IEdmType type)
		{
			switch (type)
			{
				case IEdmCollectionType collectionType:
					return new EdmxCollectionTypeV3(collectionType);
				case IEdmEntityType entityType:
					return new EdmxEntityTypeV3(entityType);
				case IEdmPrimitiveType primitiveType:
					return new EdmxPrimitiveTypeV3(primitiveType);
				default:
					return new EdmxTypeV3(type);
			}
		}

		public override string ToString() => type.ToString();

		public override bool Equals(object obj) => obj is EdmxTypeV3 etv && type.Equals(etv.type);

		public override int GetHashCode() => type.GetHashCode();
	}
}
