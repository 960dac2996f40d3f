/*
 * Adapts an OData v4 type reference, answering type tests through the library's extension methods
 * and wrapping its definition with EdmxTypeV4.Create. Create is the entry point, and string
 * references get the subclass that also exposes MaxLength.
 */
using System.Diagnostics;
using Microsoft.OData.Edm;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
	[DebuggerDisplay("TypeReferenceV4({" + nameof(typeReference) + "})")]
	public class EdmxTypeReferenceV4 : IEdmxTypeReference
	{
		[NotNull]
		private readonly IEdmTypeReference typeReference;

		protected EdmxTypeReferenceV4([NotNull] IEdmTypeReference typeReference)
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
		public IEdmxType Definition => EdmxTypeV4.Create(typeReference.Definition);

		internal static IEdmxTypeReference Create([NotNull] IEdmTypeReference elementType)
		{
			switch (elementType)
			{
				case IEdmStringTypeReference stringTypeReference:
					return new EdmxStringTypeReferenceV4(stringTypeReference);
				default:
					return new EdmxTypeReferenceV4(elementType);
			}
		}

		public override string ToString() => typeReference.ToString();

		/// <summary>
		/// Equality compares the references' text, so distinct reference objects that print the
		/// same compare equal. GetHashCode hashes the same text to stay consistent.
		/// </summary>
		public override bool Equals(object obj) => obj is EdmxTypeReferenceV4 ettr && ToString().Equals(ettr.typeReference.ToString());

		public override int GetHashCode() => ToString().GetHashCode();
	}
}
