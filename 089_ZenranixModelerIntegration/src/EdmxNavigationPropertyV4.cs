/*
 * Adapts an OData v4 navigation property, exposing its declaring and target entity types, its
 * multiplicity and its partner. It also derives an association name that comes out the same from
 * both ends. Each read builds fresh wrappers.
 */
using System.Diagnostics;
using Microsoft.OData.Edm;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
	[DebuggerDisplay("NavigationPropertyV4({" + nameof(navigationProperty) + "})")]
	public class EdmxNavigationPropertyV4 : EdmxPropertyV4, IEdmxNavigationProperty
	{
		[NotNull]
		private readonly IEdmNavigationProperty navigationProperty;

		public EdmxNavigationPropertyV4([NotNull] IEdmNavigationProperty navigationProperty)
			: base(navigationProperty)
		{
			this.navigationProperty = navigationProperty;
		}

		public IEdmxEntityType DeclaringEntityType => new EdmxEntityTypeV4(navigationProperty.DeclaringEntityType());
		public IEdmxEntityType Target => new EdmxEntityTypeV4(navigationProperty.ToEntityType());
		/// <summary>
		/// This cast relies on EdmxMultiplicity using the same numeric values as the library's
		/// multiplicity enum.
		/// </summary>
		public EdmxMultiplicity Multiplicity => (EdmxMultiplicity)navigationProperty.TargetMultiplicity();

		[CanBeNull]
		public IEdmxNavigationProperty Partner =>
			navigationProperty.Partner == null ? null : new EdmxNavigationPropertyV4(navigationProperty.Partner);

		public (string PackageName, string ElementName) QualifiedAssociationName
		{
			get
			{
				// The namespace comes from this end's declaring type. With no partner, the
				// association just takes this property's own name.
				string @namespace = navigationProperty.DeclaringEntityType().Namespace;
				var partner = Partner;
				if (partner == null)
					return (@namespace, Name);

				bool hasSingleTarget = Multiplicity == EdmxMultiplicity.One || Multiplicity == EdmxMultiplicity.ZeroOrOne;
				bool partnerHasSingleTarget = partner.Multiplicity == EdmxMultiplicity.One ||
					partner.Multiplicity == EdmxMultiplicity.ZeroOrOne;

				// The name of the end whose target is a single entity goes second; ties go to the
				// ordinal comparison. Orders (many) and Customer (one) give "Orders_Customer" from
				// either side. When both ends are many, Tags and Posts give "Tags_Posts" either
				// way.
				bool order;
				if (hasSingleTarget && !partnerHasSingleTarget)
					order = false;
				else if (partnerHasSingleTarget && !hasSingleTarget)
					order = true;
				else
					order = string.Compare(Name, partner.Name) > 0;

				string name = order ? $"{Name}_{partner.Name}" : $"{partner.Name}_{Name}";
				return (@namespace, name);
			}
		}
	}
}
