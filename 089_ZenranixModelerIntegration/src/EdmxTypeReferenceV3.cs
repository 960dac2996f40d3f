/*
 * Adapts an OData v3 type reference, answering type tests through the library's extension methods
 * and wrapping its definition with EdmxTypeV3.Create. Because the constructor is protected, Create
 * is the entry point, and string references get the subclass that also exposes MaxLength.
 */
using System.Diagnostics;
using Microsoft.Data.Edm;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
	[DebuggerDisplay("TypeReferenceV3({" + nameof(typeReference) + "})")]
	public class EdmxTypeReferenceV3 : IEdmxTypeReference
	{
		[NotNull]
		private readonly IEdmTypeReference typeReference;

		protected EdmxTypeReferenceV3([NotNull] IEdmTypeReference typeReference)
		{
			this.typeReference = typeReference;
		}

		public bool IsIntegral => typeReference.IsIntegral();

		public bool IsLong => typeReference.IsInt64();

		public bool IsCollection => typeReference.IsCollection();

		/// <summary>
		/// Builds a new wrapper on every read; collection, entity and primitive definitions get
		/// their specialised wrappers.
		/// </summary>
		public IEdmxType Definition => EdmxTypeV3.Create(typeReference.Definition);

		/// <summary>
		/// Pattern matching picks the string subclass; every other reference gets the plain
		/// wrapper.
		/// </summary>
		internal static IEdmxTypeReference Create([NotNull] IEdmTypeReference elementType)
		{
			switch (elementType)
			{
				case IEdmStringTypeReference stringTypeReference:
					return new EdmxStringTypeReferenceV3(stringTypeReference);
				default:
					return new EdmxTypeReferenceV3(elementType);
			}
		}

		public override string ToString() => typeReference.ToString();

		/// <summary>
		/// Equality uses the wrapped reference's own Equals, unlike the v4 wrapper, which compares
		/// text.
		/// </summary>
		public override bool Equals(object obj) => obj is EdmxTypeReferenceV3 ettr && typeReference.Equals(ettr.typeReference);

		public override int GetHashCode() => typeReference.GetHashCode();
	}
}
