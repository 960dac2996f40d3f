/*
 * Exposes the entity sets of an OData v4 entity container as modeler entity sets, each wrapped
 * only when the sequence is enumerated.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Microsoft.OData.Edm;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
	[DebuggerDisplay("EntityContainerV4({" + nameof(entityContainer) + "})")]
	public class EdmxEntityContainerV4 : IEdmxEntityContainer
	{
		[NotNull]
		private readonly IEdmEntityContainer entityContainer;

		public EdmxEntityContainerV4([NotNull] IEdmEntityContainer entityContainer)
		{
			this.entityContainer = entityContainer;
		}

		/// <summary>
		/// This is a deferred query, so every enumeration makes fresh wrappers; they still compare
		/// equal to earlier ones because set equality is by name.
		/// </summary>
		public IEnumerable<IEdmxEntitySet> EntitySets =>
			entityContainer.EntitySets().Select(entitySet => new EdmxEntitySetV4(entitySet));

		public override string ToString() => entityContainer.FullName();
	}
}
