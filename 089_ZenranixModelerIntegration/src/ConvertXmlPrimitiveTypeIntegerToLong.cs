/*
 * Changes value mapping elements stored as Integer to Long where the schema element their OldPath
 * finds is Long. Each mapping document with a root element is walked recursively from its root
 * mapping elements. FixIDs is called on every document, whether or not it was converted.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using System.Linq;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using System;

namespace Zenranix.Modeler.Integration
{
	/// <summary>
	/// Converts the value of old XmlSchema primitive type Integer to new XmlSchema primitive type Long
	/// </summary>
	public class ConvertXmlPrimitiveTypeIntegerToLong : OneTimeConversionBase
	{
		public override string Name
		{
			get { return "ConvertXmlPrimitiveTypeIntegerToLong"; }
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
			if (element == null)
			{
				return;
			}

			foreach(var objectMappingElement in mappingDocument.RootMappingElements)
			{
				UpdateIntegerXmlPrimitiveType(objectMappingElement, element);
			}

		}

		private void UpdateIntegerXmlPrimitiveType(IObjectMappingElement objectMappingElement, IElement rootElement)
		{
			if (objectMappingElement == null)
			{
				return;
			}
			// Only elements currently stored as Integer are considered; any other stored type is
			// never changed here.
			foreach (var valueMappingElement in objectMappingElement.ValueChildren.Where(e => e.PrimitiveType == PrimitiveType.Integer))
			{
				var currentElement = rootElement.FindElement(valueMappingElement.OldPath);
				// Example: a mapping element stored as Integer whose schema element is Long
				// becomes Long. If the schema element is Integer, another type, or not found, it
				// stays Integer.
				if (currentElement != null && currentElement.PrimitiveType == PrimitiveType.Long)
				{
					valueMappingElement.PrimitiveType = currentElement.PrimitiveType;
				}
			}
			foreach(var childObjectMappingElement in objectMappingElement.ObjectChildren)
			{
				UpdateIntegerXmlPrimitiveType(childObjectMappingElement, rootElement);
			}
		}
	}
}
