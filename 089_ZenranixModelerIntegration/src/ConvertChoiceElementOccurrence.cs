using System;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Integration
{
	/// <summary>
	/// Copies the Occurrence value from the schema file to choice elements
	/// </summary>
	public class ConvertChoiceElementOccurrence : OneTimeConversionBase
	{
		public override string Name
		{
			get { return "ConvertChoiceElementOccurrence"; }
		}

		public override void Convert(IProject project)
		{
			var mappingDocuments = project.GetDocuments<IMappingDocument>(false, true).ToList();
			foreach (var mappingDocument in mappingDocuments)
			{
				PerformConvert(mappingDocument);
				FixIDs(mappingDocument);
			}
		}

		internal void PerformConvert(IMappingDocument mappingDocument)
		{
			var element = mappingDocument.GetRootElement();
			foreach (var objectMappingElement in mappingDocument.RootMappingElements)
			{
				FixChoiceElementOccurence(objectMappingElement, element);
			}
		}

		/// <summary>
		/// Occurrence is copied for both choice elements and choice options; elements the lookup
		/// does not find are skipped.
		/// </summary>
		private void FixChoiceElementOccurence(IObjectMappingElement objectMappingElement, IElement rootElement)
		{
			if (objectMappingElement == null || rootElement == null)
			{
				return;
			}
			var element = rootElement.FindElement(objectMappingElement.OldPath);
			if (element != null && (element.IsChoiceType || element.IsChoiceOptionType))
			{
				objectMappingElement.MinOccurs = element.MinOccurs;
				objectMappingElement.MaxOccurs = element.MaxOccurs;
			}
			foreach (var childObjectMappingElement in objectMappingElement.ObjectChildren)
			{
				FixChoiceElementOccurence(childObjectMappingElement, rootElement);
			}
		}
	}
}
