/*
 * For every mapping document, copies IsDefaultType from the structure element at each object
 * mapping element's old path onto that mapping element. The walk starts at each root mapping
 * element and recurses through object children. Documents whose root element cannot be obtained
 * are skipped, but FixIDs still runs on every document.
 */
using System.Linq;

using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Integration
{
	public class ConvertIsDefaultType : OneTimeConversionBase
	{
		public override string Name => nameof(ConvertIsDefaultType);

		public override void Convert(IProject project)
		{
			foreach (var mappingDocument in ProjectUtil.GetDocuments<IMappingDocument>(project, false, true).ToList())
			{
				PerformConvert(mappingDocument);
				FixIDs(mappingDocument);
			}
		}

		private void PerformConvert(IMappingDocument mappingDocument)
		{
			// All path lookups start from this one root, so a null root leaves the whole document
			// unchanged.
			var rootElement = mappingDocument.GetRootElement();
			if (rootElement == null)
			{
				return;
			}

			foreach (var rootMappingElement in mappingDocument.RootMappingElements)
			{
				UpdateIsDefaultType(rootMappingElement, rootElement);
			}
		}

		private void UpdateIsDefaultType(IObjectMappingElement objectMappingElement, IElement rootElement)
		{
			if (objectMappingElement == null)
			{
				return;
			}

			// Mapping elements whose old path does not resolve keep their IsDefaultType.
			var element = ElementUtil.FindElement(rootElement, objectMappingElement.OldPath);
			if (element != null)
			{
				objectMappingElement.IsDefaultType = element.IsDefaultType;
			}

			// Only object children are walked; value children are not touched by this conversion.
			foreach (var child in objectMappingElement.ObjectChildren)
			{
				UpdateIsDefaultType(child, rootElement);
			}
		}
	}
}
