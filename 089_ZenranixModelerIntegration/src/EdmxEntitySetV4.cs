/*
 * Adapts an OData v4 entity set to the modeler's entity set interface, giving its name and its
 * element entity type.
 */
using System.Diagnostics;
using Microsoft.OData.Edm;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
	[DebuggerDisplay("EntitySetV4({" + nameof(entitySet) + "})")]
	internal class EdmxEntitySetV4 : IEdmxEntitySet
	{
		[NotNull]
		private readonly IEdmEntitySet entitySet;

		public EdmxEntitySetV4([NotNull] IEdmEntitySet entitySet)
		{
			this.entitySet = entitySet;
		}

		public string Name => entitySet.Name;

		public IEdmxEntityType ElementType => new EdmxEntityTypeV4(entitySet.EntityType());

		public override string ToString() => Name;

		/// <summary>
		/// Identity is the set name alone, so same-named sets from different containers compare
		/// equal; GetHashCode uses the same name to stay consistent.
		/// </summary>
		public override bool Equals(object obj) => obj is EdmxEntitySetV4 ees && Name.Equals(ees.Name);

		public override int GetHashCode() => Name.GetHashCode();
	}
}
