/*
 * Wraps an EDM entity container, exposing its entity sets and action imports as V4 wrappers built
 * anew on each enumeration.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Microsoft.OData.Edm;

namespace Zenranix.Modeler.Integration.DataContract.Parsers.OData.V4
{
	internal class EdmxEntityContainerV4 : EdmxElementV4, IEdmxEntityContainer
	{
		[NotNull]
		private readonly IEdmEntityContainer entityContainer;

		public EdmxEntityContainerV4([NotNull] IEdmModel model, [NotNull] IEdmEntityContainer entityContainer) : base(model) => this.entityContainer = entityContainer;

		public IEnumerable<IEdmxEntitySet> EntitySets => entityContainer.EntitySets().Select(entitySet => new EdmxEntitySetV4(model, entitySet));

		public IEnumerable<IEdmxActionImport> ActionImports => entityContainer.Elements.OfType<IEdmActionImport>().Select(actionImport => new EdmxActionImportV4(model, actionImport));

		/// <summary>
		/// Enum types are taken from all schema elements of the model, not from this container, and
		/// their wrappers get no model.
		/// </summary>
		public IEnumerable<IEdmxEnumType> EnumTypes => model.SchemaElements.OfType<IEdmEnumType>().Select(enumType => new EdmxEnumTypeV4(enumType));

		[CanBeNull]
		public ElementDocumentation Documentation => GetDocumentation(entityContainer);

		/// <summary>
		/// Renders as the container's full name.
		/// </summary>
		public override string ToString() => entityContainer.FullName();
	}
}
