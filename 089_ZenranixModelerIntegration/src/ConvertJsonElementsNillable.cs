/*
 * Marks JSON structures and JSON mappings as nillable in two passes. First, every element of every
 * JSON structure is set to Nillable recursively from its root. Then every JSON mapping document
 * copies Nillable from the structure element found at each mapping element's old path, for object
 * and value elements alike. Because structures are updated first, a mapping whose root element
 * comes from one of those structures copies the new values.
 */
using System.Linq;

using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Integration
{
	public class ConvertJsonElementsNillable : OneTimeConversionBase
	{
		public override string Name => nameof(ConvertJsonElementsNillable);

		public override void Convert(IProject project)
		{
			foreach (var jsonStructure in ProjectUtil.GetDocuments<JsonStructure>(project, false, true).ToList())
			{
				this.SetElementToNillable(jsonStructure.RootElement);
				this.FixIDs(jsonStructure);
			}

			// Only mappings with MappingType.Json are converted; other mappings keep their
			// Nillable values.
			foreach (var mappingDocument in ProjectUtil.GetDocuments<IMappingDocument>(project, false, true).ToList().Where(m => m.MappingType == MappingType.Json))
			{
				this.PerformConvert(mappingDocument);
				this.FixIDs(mappingDocument);
			}
		}

		private void SetElementToNillable(IElement element)
		{
			if (element == null)
			{
				return;
			}
			element.Nillable = true;
			// Recurses over CachedChildren, and a null root or child ends that branch.
			foreach (var child in element.CachedChildren)
			{
				this.SetElementToNillable(child);
			}
		}

		private void PerformConvert(IMappingDocument mappingDocument)
		{
			var rootElement = mappingDocument.GetRootElement();
			if (rootElement == null)
			{
				return;
			}
			foreach (var rootMappingElement in mappingDocument.RootMappingElements)
			{
				this.SetMappingElementToNillable(rootMappingElement, rootElement);
			}
		}

		private void SetMappingElementToNillable(IObjectMappingElement objectMappingElement, IElement rootElement)
		{
			if (objectMappingElement == null)
			{
				return;
			}

			// Mapping elements whose path is not found in the structure keep their Nillable.
			var element = ElementUtil.FindElement(rootElement, objectMappingElement.OldPath);
			if (element != null)
			{
				objectMappingElement.Nillable = element.Nillable;
			}
			// Each value child is resolved against the same root by its own old path and keeps its
			// value when the path is not found.
			foreach (IValueMappingElement valueChild in objectMappingElement.ValueChildren)
			{
				IElement childElement = ElementUtil.FindElement(rootElement, valueChild.OldPath);
				if (childElement != null)
				{
					valueChild.Nillable = childElement.Nillable;
				}
			}
			foreach (var child in objectMappingElement.ObjectChildren)
			{
				this.SetMappingElementToNillable(child, rootElement);
			}
		}
	}
}
