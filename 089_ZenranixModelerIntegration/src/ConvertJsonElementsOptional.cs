/*
 * Makes JSON structures and JSON mappings optional. First, every element below the root of each
 * JSON structure gets MinOccurs 0. Then, for each mapping document of type Json, object mapping
 * elements and their value children copy MinOccurs from the element their OldPath finds under the
 * document's root element. The structure pass runs before the mapping pass, and FixIDs is called
 * on each document after it is changed.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using System.Linq;
using System;

namespace Zenranix.Modeler.Integration
{
	public class ConvertJsonElementsOptional : OneTimeConversionBase
	{
		public override string Name
		{
			get { return "ConvertJsonElementsOptional"; }
		}

		public override void Convert(IProject project)
		{
			foreach (var jsonStructure in project.GetDocuments<JsonStructure>(false, true).ToList())
			{
				SetElementToOptional(jsonStructure.RootElement);
				FixIDs(jsonStructure);
			}
			foreach (var mappingDocument in project.GetDocuments<IMappingDocument>(false, true).ToList().Where(m => m.MappingType == MappingType.Json))
			{
				PerformConvert(mappingDocument);
				FixIDs(mappingDocument);
			}
		}

		private void SetElementToOptional(IElement element)
		{
			if (element == null)
			{
				return;
			}
			// The root has no parent and keeps its MinOccurs; every descendant, at any depth, is
			// set to 0.
			if (element.ParentElement != null)
			{
				element.MinOccurs = 0;
			}
			foreach (var childElement in element.CachedChildren)
			{
				SetElementToOptional(childElement);
			}
		}

		private void PerformConvert(IMappingDocument mappingDocument)
		{
			var element = mappingDocument.GetRootElement();
			// A mapping with no root element is skipped entirely.
			if (element == null)
			{
				return;
			}
			foreach(var objectMappingElement in mappingDocument.RootMappingElements)
			{
				SetMappingElementToOptional(objectMappingElement, element);
			}
		}

		private void SetMappingElementToOptional(IObjectMappingElement objectMappingElement, IElement rootElement)
		{
			if (objectMappingElement == null)
			{
				return;
			}
			// Mapping elements are matched to structure elements by OldPath; mapping elements
			// without a matching structure element keep their MinOccurs.
			var oldElement = rootElement.FindElement(objectMappingElement.OldPath);
			if (oldElement != null)
			{
				objectMappingElement.MinOccurs = oldElement.MinOccurs;
			}
			// Value children are not recursed into. Each is looked up directly against the same
			// root, and those not found keep their MinOccurs.
			foreach (var childValueMappingElement in objectMappingElement.ValueChildren)
			{
				var currentChildElement = rootElement.FindElement(childValueMappingElement.OldPath);
				if (currentChildElement != null)
				{
					childValueMappingElement.MinOccurs = currentChildElement.MinOccurs;
				}
			}
			foreach (var childObjectMappingElement in objectMappingElement.ObjectChildren)
			{
				SetMappingElementToOptional(childObjectMappingElement, rootElement);
			}
		}
	}
}
