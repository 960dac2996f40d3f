/*
 * Resolves a path by asking each child of a container in order and returning the first non-null
 * match, or null when none.
 */
using System.Linq;
using Zenranix.Modeler.Integration.ExternalElements;

namespace Zenranix.Modeler.Integration.ExportMappings.MappingElements
{
	internal static class MappingElementContainerUtil
	{
		public static MappingNamedElement FindElementByPath(IMappingElementContainer container, ElementPath path)
		{
			return container.Children.Select((MappingElement child) => child.FindElementByPath(path)).FirstOrDefault((MappingNamedElement result) => result != null);
		}
	}
}
