/*
 * Adapts an OData v4 property for the modeler, with Create choosing the navigation wrapper for
 * navigation properties. Display, equality and hashing all use a name built from the declaring
 * type's full name and the property name.
 */
using System.Diagnostics;
using Microsoft.OData.Edm;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
	[DebuggerDisplay("PropertyV4({" + nameof(property) + "})")]
	public class EdmxPropertyV4 : IEdmxProperty
	{
		[NotNull]
		private readonly IEdmProperty property;

		protected EdmxPropertyV4([NotNull] IEdmProperty property)
		{
			this.property = property;
		}

		public string Name => property.Name;

		/// <summary>
		/// For example, property Name on type NS.Customer gives "NS.Customer.Name".
		/// </summary>
		private string FullName => $"{property.DeclaringType.FullTypeName()}.{property.Name}";

		public IEdmxTypeReference Type => EdmxTypeReferenceV4.Create(property.Type);

		internal static EdmxPropertyV4 Create(IEdmProperty property)
		{
			switch (property)
			{
				case IEdmNavigationProperty navigationProperty:
					return new EdmxNavigationPropertyV4(navigationProperty);
				default:
					return new EdmxPropertyV4(property);
			}
		}
		
		public override string ToString() => FullName;

		/// <summary>
		/// Two wrappers over separate library objects for the same declared property compare equal.
		/// </summary>
		public override bool Equals(object obj) => obj is EdmxPropertyV4 epv && FullName.Equals(epv.FullName);

		public override int GetHashCode() => FullName.GetHashCode();
	}
}
