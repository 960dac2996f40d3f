/*
 * Adds the string MaxLength facet to the v4 type reference. EdmxTypeReferenceV4.Create returns
 * this class for string references; MaxLength is null when the reference has no value set.
 */
using System.Diagnostics;
using Microsoft.OData.Edm;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
	[DebuggerDisplay("TypeReferenceV4({" + nameof(stringTypeReference) + "})")]
	public class EdmxStringTypeReferenceV4 : EdmxTypeReferenceV4, IEdmxStringTypeReference
	{
		[NotNull]
		private readonly IEdmStringTypeReference stringTypeReference;

		public EdmxStringTypeReferenceV4([NotNull] IEdmStringTypeReference stringTypeReference)
			: base(stringTypeReference)
		{
			this.stringTypeReference = stringTypeReference;
		}

		public int? MaxLength => stringTypeReference.MaxLength;
	}
}
