/*
 * Wraps a complex type reference and exposes its properties as EDMX property wrappers, built on
 * each enumeration.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Microsoft.OData.Edm;

namespace Zenranix.Modeler.Integration.DataContract.Parsers.OData.V4
{
	internal class EdmxComplexTypeReferenceV4 : EdmxTypeReferenceV4, IEdmxComplexTypeReference
	{
		[NotNull]
		private readonly IEdmComplexType complexType;

		public EdmxComplexTypeReferenceV4([NotNull] IEdmModel model, [NotNull] IEdmTypeReference typeReference, [NotNull] IEdmComplexType complexType)
			: base(model, typeReference)
			=> this.complexType = complexType;

		/// <summary>
		/// DeclaredProperties leaves out properties inherited from a base type.
		/// </summary>
		public IEnumerable<IEdmxProperty> Properties => complexType.DeclaredProperties.Select(p => EdmxPropertyV4.Create(model, p));
	}
}
