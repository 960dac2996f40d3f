/*
 * Presents an OData v4 model to the modeler as a single entity container. Both property checks
 * answer true for every property; they read no annotations, unlike the v3 property wrapper.
 */
using System.Collections.Generic;
using Microsoft.OData.Edm;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
	public class EdmxModelV4 : IEdmxModel
	{
		[NotNull]
		private readonly IEdmModel model;

		public EdmxModelV4([NotNull] IEdmModel model)
		{
			this.model = model;
		}

		public ODataVersion ODataVersion => ODataVersion.OData4;

		/// <summary>
		/// The sequence has exactly one item, wrapping the model's entity container.
		/// </summary>
		public IEnumerable<IEdmxEntityContainer> EntityContainers => new[] { new EdmxEntityContainerV4(model.EntityContainer) };

		public bool IsKeepInContent([NotNull] IEdmxProperty property) => true;

		public bool IsAttribute([NotNull] IEdmxProperty property) => true;
	}
}
