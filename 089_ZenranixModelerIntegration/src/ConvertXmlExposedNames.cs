/*
 * Copies exposed names from the schema elements onto the elements of every XML mapping document.
 * For each root mapping element, the object element and each of its value children are looked up
 * by OldPath under the document's root element. A found element's ExposedName overwrites the
 * mapping element's one, and object children are handled recursively.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Integration
{
	/// <summary>
	/// Sync the exposed names from schema to Import mappings
	/// </summary>
	public class ConvertXmlExposedNames : OneTimeConversionBase
	{
		public override string Name
		{
			get { return "ConvertXmlExposedNames"; }
		}

		public override void Convert(IProject project)
		{
			// Only mappings of type Xml are converted; mappings of other types are skipped and get
			// no FixIDs call.
			var mappingDocuments = project.GetDocuments<IMappingDocument>(false, true).ToList().Where(m => m.MappingType == MappingType.Xml);
			foreach (var mappingDocument in mappingDocuments)
			{
				PerformConvert(mappingDocument);
				FixIDs(mappingDocument);
			}
		}

		public void PerformConvert(IMappingDocument mappingDocument)
		{
			var element = mappingDocument.GetRootElement();
			// A document with no root element is left untouched, apart from the FixIDs call in
			// Convert.
			if (element == null)
			{
				return;
			}
			foreach(var objectMappingElement in mappingDocument.RootMappingElements)
			{
				UpdateExposedName(objectMappingElement, element);
			}
		}

		private void UpdateExposedName(IObjectMappingElement objectMappingElement, IElement rootElement)
		{
			if (objectMappingElement == null)
			{
				return;
			}
			// Elements whose OldPath does not resolve in the schema keep their exposed
			// name.
			var sourceElement = rootElement.FindElement(objectMappingElement.OldPath);
			if (sourceElement != null)
				objectMappingElement.ExposedName = sourceElement.ExposedName;
			// Value children are matched directly against the root with their own OldPath, not
			// relative to the parent object element.
			foreach (var childValueMappingElement in objectMappingElement.ValueChildren)
			{
				var sourceChildElement = rootElement.FindElement(childValueMappingElement.OldPath);
				if (sourceChildElement != null)
					childValueMappingElement.ExposedName = sourceChildElement.ExposedName;
			}
			foreach (var childObjectMappingElement in objectMappingElement.ObjectChildren)
			{
				UpdateExposedName(childObjectMappingElement, rootElement);
			}
		}
	}
}
