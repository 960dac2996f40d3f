/*
 * Adapts an OData v3 property for the modeler. It reads two string annotations from the model,
 * which decide how the property is mapped. The constructor is protected, so instances come from
 * Create or from subclasses, and Create returns the navigation wrapper for navigation properties.
 */
using System.Diagnostics;
using System.Linq;
using Zenranix.Modeler.Utility;
using Microsoft.Data.Edm;
using Microsoft.Data.Edm.Values;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
	[DebuggerDisplay("PropertyV3({" + nameof(property) + "})")]
	public class EdmxPropertyV3 : IEdmxProperty
	{
		[NotNull]
		private readonly IEdmProperty property;

		protected EdmxPropertyV3([NotNull] IEdmProperty property)
		{
			this.property = property;
		}

		public string Name => property.Name;

		public IEdmxTypeReference Type => EdmxTypeReferenceV3.Create(property.Type);

		internal static EdmxPropertyV3 Create(IEdmProperty property)
		{
			switch (property)
			{
				case IEdmNavigationProperty navigationProperty:
					return new EdmxNavigationPropertyV3(navigationProperty);
				default:
					return new EdmxPropertyV3(property);
			}
		}

		/// <summary>
		/// True unless the model has an FC_KeepInContent annotation on this property whose string
		/// value is exactly "false". A missing annotation, a non-string value or any other text all
		/// give true.
		/// </summary>
		internal bool IsKeepInContent([NotNull] IEdmModel model) =>
			!model.DirectValueAnnotations(property)
				.Any(a => a.Name == "FC_KeepInContent" && a.Value is IEdmStringValue sv && sv.Value == "false");

		/// <summary>
		/// Uses the same rule, but the isAttribute annotation must also sit in the mx namespace. An
		/// annotation with that name in any other namespace is ignored.
		/// </summary>
		internal bool IsAttribute([NotNull] IEdmModel model) =>
			!model.DirectValueAnnotations(property)
				.Any(a => a.Name == "isAttribute" && a.NamespaceUri == Namespaces.mx.NamespaceName &&
						  a.Value is IEdmStringValue sv && sv.Value == "false");

		public override string ToString() => property.ToString();

		/// <summary>
		/// Equality defers to the wrapped library property, and the hash code matches it.
		/// </summary>
		public override bool Equals(object obj) => obj is EdmxPropertyV3 epv && property.Equals(epv.property);

		public override int GetHashCode() => property.GetHashCode();
	}
}
