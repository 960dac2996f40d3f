using System;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Integration
{
	/// <summary>
	/// Copies the Occurrence value from the schema file to inheritance elements
	/// </summary>
	public class ConvertInheritanceElementOccurrence : OneTimeConversionBase
	{
		public override string Name
		{
			get { return "ConvertInheritanceElementOccurrence"; }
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

		public void PerformConvert(IMappingDocument mappingDocument)
		{
			var element = mappingDocument.GetRootElement();
			foreach (var objectMappingElement in mappingDocument.RootMappingElements)
			{
				FixInheritanceElementOccurence(objectMappingElement, element);
			}
		}

		/// <summary>
		/// Min and max occurrence are copied only for inheritance option elements; elements the
		/// lookup does not find are skipped.
		/// </summary>
		private void FixInheritanceElementOccurence(IObjectMappingElement objectMappingElement, IElement rootElement)
		{
			if (objectMappingElement == null || rootElement == null)
			{
				return;
			}
			var element = rootElement.FindElement(objectMappingElement.OldPath);
			if (element != null && element.IsInheritanceOptionType)
			{
				objectMappingElement.MinOccurs = element.MinOccurs;
				objectMappingElement.MaxOccurs = element.MaxOccurs;
			}
			foreach (var childObjectMappingElement in objectMappingElement.ObjectChildren)
			{
				FixInheritanceElementOccurence(childObjectMappingElement, rootElement);
			}
		}
	}
}
