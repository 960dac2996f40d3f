/*
 * Adds the string MaxLength facet to the v3 type reference. EdmxTypeReferenceV3.Create returns
 * this class for string references; MaxLength is null when the reference has no value set.
 */
using System.Diagnostics;
using Microsoft.Data.Edm;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
	[DebuggerDisplay("TypeReference({" + nameof(stringTypeReference) + "})")]
	public class EdmxStringTypeReferenceV3 : EdmxTypeReferenceV3, IEdmxStringTypeReference
	{
		[NotNull]
		private readonly IEdmStringTypeReference stringTypeReference;

		public EdmxStringTypeReferenceV3([NotNull] IEdmStringTypeReference stringTypeReference)
			: base(stringTypeReference)
		{
			this.stringTypeReference = stringTypeReference;
		}

		public int? MaxLength => stringTypeReference.MaxLength;
	}
}
