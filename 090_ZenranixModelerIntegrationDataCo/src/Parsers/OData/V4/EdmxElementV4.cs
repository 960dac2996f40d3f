/*
 * Base for V4 wrappers, holding the model they were read from, through which documentation
 * annotations are resolved.
 */
using Zenranix.Common;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Microsoft.OData.Edm;

namespace Zenranix.Modeler.Integration.DataContract.Parsers.OData.V4
{
	public abstract class EdmxElementV4
	{
		[NotNull]
		protected readonly IEdmModel model;

		protected EdmxElementV4([NotNull] IEdmModel model) => this.model = model;

		[CanBeNull]
		protected ElementDocumentation GetDocumentation([NotNull] IEdmElement element) => model.GetDocumentation(element);
	}
}
