/*
 * Adapts an OData v4 entity type for the modeler, exposing its key and its properties, including
 * structural ones inherited from base types. Each property goes through EdmxPropertyV4.Create, so
 * navigation properties come back as navigation wrappers. Equality and hashing rest on the full
 * name.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Microsoft.OData.Edm;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
	[DebuggerDisplay("EntityTypeV4({" + nameof(elementType) + "})")]
	internal class EdmxEntityTypeV4 : EdmxTypeV4, IEdmxEntityType
	{
		[NotNull]
		private readonly IEdmEntityType elementType;

		public EdmxEntityTypeV4([NotNull] IEdmEntityType elementType)
			: base(elementType)
		{
			this.elementType = elementType;
		}

		public string Name => elementType.Name;

		public string FullName => elementType.FullName();

		/// <summary>
		/// When Key() returns null, an empty sequence is returned instead, so callers never get
		/// null.
		/// </summary>
		public IEnumerable<IEdmxProperty> Key =>
			elementType.Key()?.Select(declaredKey => EdmxPropertyV4.Create(declaredKey)) ?? Enumerable.Empty<IEdmxProperty>();

		/// <summary>
		/// With no kind given, every declared property is returned; with a kind, only the ones of
		/// that kind.
		/// </summary>
		private IEnumerable<EdmxPropertyV4> GetProperties(IEdmEntityType entityType, EdmPropertyKind? kind = null) => 
			(kind.HasValue ? entityType.DeclaredProperties.Where(p => p.PropertyKind == kind.Value) : entityType.DeclaredProperties)
				.Select(declaredProperty => EdmxPropertyV4.Create(declaredProperty));

		public IEnumerable<IEdmxProperty> Properties
		{
			get
			{
				IEnumerable<EdmxPropertyV4> ret = GetProperties(elementType);
				// Walks up the base type chain and puts each ancestor's structural properties in
				// front, so the root comes first: Base(Id) then Derived(Name) gives Id, Name.
				// Navigation properties come only from this type itself, not from its ancestors.
				for (IEdmEntityType relatedEntityType = elementType.BaseEntityType(); relatedEntityType != null; relatedEntityType = relatedEntityType.BaseEntityType())
					ret = GetProperties(relatedEntityType, EdmPropertyKind.Structural).Concat(ret);
				return ret;
			}
		}

		public override bool Equals(object obj) => obj is EdmxEntityTypeV4 eetv && FullName.Equals(eetv.FullName);

		public override int GetHashCode() => FullName.GetHashCode();
	}
}
