/*
 * Registers a task action that, when run, regenerates a mapping document's elements from its
 * schema inside one update step.
 */
using System.Linq;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Integration
{
	public static class ReselectElementAction
	{
		public static void RegisterAction(ITaskRegistry taskRegistry, IUpdaterFactory updaterFactory, IMappingDocument mappingDocument)
		{
			taskRegistry.RegisterAction("Resolve by updating from schema", () =>
			{
				ReselectMapping(updaterFactory, mappingDocument);
            });
		}

		private static void ReselectMapping(IUpdaterFactory updaterFactory, IMappingDocument mappingDocument)
		{
			// The updater comes from the document's project and wraps the rebuild in an update
			// labelled "Update mapping from schema".
			var updater = updaterFactory.Create(mappingDocument.GetProject());

			updater.UpdateDocument(
				mappingDocument, 
				"Update mapping from schema",
				() =>
				{
					var rootElementNode = mappingDocument.LegacyGetRootElementNode(true);
					var generator = new MappingElementGenerator(mappingDocument);
					// The generator rebuilds the mapping elements from the root schema node, which
					// is fetched with the flag set to true.
					generator.LegacyCreateMappingElements(rootElementNode);
				});
		}
	}
}
