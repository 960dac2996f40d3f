/*
 * Stores, on every value mapping element of every mapping document, the primitive type of the
 * schema element its OldPath finds under the document's root element. Object elements are walked
 * recursively from each root mapping element, and FixIDs runs on each document afterwards.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using System.Linq;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Integration
{
	/// <summary>
	/// Stores the Xml Schema prmitive type for primitive type mapping elements
	/// </summary>
	public class ConvertXmlPrimitiveType : OneTimeConversionBase
	{
		public override string Name
		{
			get { return "ConvertXmlPrimitiveType"; }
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

		private void PerformConvert(IMappingDocument mappingDocument)
		{
			var element = mappingDocument.GetRootElement();
			foreach(var objectMappingElement in mappingDocument.RootMappingElements)
			{
				StoreXmlPrimitiveType(objectMappingElement, element);
			}
		}

		private void StoreXmlPrimitiveType(IObjectMappingElement objectMappingElement, IElement rootElement)
		{
			// A null root element makes every call return at once, so a document without one keeps
			// its primitive types.
			if (objectMappingElement == null || rootElement == null)
			{
				return;
			}
			foreach (var valueMappingElement in objectMappingElement.ValueChildren)
			{
				var currentElement = rootElement.FindElement(valueMappingElement.OldPath);
				// A value element whose path is not found is not left alone here; it is set to
				// PrimitiveType.Unknown.
				if (currentElement == null)
				{
					valueMappingElement.PrimitiveType = PrimitiveType.Unknown;
				}
				else
				{
					valueMappingElement.PrimitiveType = currentElement.PrimitiveType;
				}
			}
			foreach(var childObjectMappingElement in objectMappingElement.ObjectChildren)
			{
				StoreXmlPrimitiveType(childObjectMappingElement, rootElement);
			}
		}
	}
}
