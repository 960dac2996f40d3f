/*
 * For every mapping document, copies each mapping element's old path into either its XML path or
 * its JSON path, depending on the document's MappingType. Conversion starts at each root element,
 * recurses through object children and converts value children directly. It also moves the old
 * value element path of each microflow parameter mapping on an object element's mapping microflow
 * call. FixIDs runs per document after its whole tree is done.
 */
using System.Linq;

using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Integration
{
	public class ConvertMappingElementPathToXmlOrJson : OneTimeConversionBase
	{
		public override string Name => nameof(ConvertMappingElementPathToXmlOrJson);

		public override void Convert(IProject project)
		{
			// Unlike the other conversions in this set, GetDocuments is called here with false as
			// its last argument.
			foreach (var mappingDocument in ProjectUtil.GetDocuments<IMappingDocument>(project, false, false).ToList())
			{
				foreach (var rootMappingElement in mappingDocument.RootMappingElements)
				{
					Convert(rootMappingElement, mappingDocument.MappingType);
				}

				FixIDs(mappingDocument);
			}
		}

		public static void Convert(IObjectMappingElement mappingElement, MappingType mappingType)
		{
			SetPaths(mappingElement, mappingType);

			foreach (var child in mappingElement.ObjectChildren)
			{
				Convert(child, mappingType);
			}

			foreach (var child in mappingElement.ValueChildren)
			{
				Convert(child, mappingType);
			}

			// Elements without a mapping microflow call, or whose call has no parameter mappings,
			// are skipped by the null checks.
			var parameterMappings = mappingElement.MappingMicroflowCall?.ParameterMappings;
			if (parameterMappings != null)
			{
				foreach (var parameterMapping in parameterMappings)
				{
					Convert(parameterMapping, mappingType);
				}
			}
		}

		private static void Convert(IValueMappingElement mappingElement, MappingType mappingType)
		{
			SetPaths(mappingElement, mappingType);
		}

		private static void SetPaths(IMappingElement mappingElement, MappingType mappingType)
		{
			var path = mappingElement.OldPath;
			// Any type other than Xml, such as Json, writes JsonPath. The old path is copied
			// unchanged.
			if (mappingType == MappingType.Xml)
			{
				mappingElement.XmlPath = path;
			}
			else
			{
				mappingElement.JsonPath = path;
			}
		}

		private static void Convert(IMappingMicroflowParameter mappingMicroflowParameter, MappingType mappingType)
		{
			// Parameters that are not the concrete MappingMicroflowParameter type are skipped,
			// since OldValueElementPath is read through that type.
			if (mappingMicroflowParameter is MappingMicroflowParameter concreteMappingMicroflowParameter)
			{
				if (mappingType == MappingType.Xml)
				{
					concreteMappingMicroflowParameter.XmlValueElementPath = concreteMappingMicroflowParameter.OldValueElementPath;
				}
				else
				{
					concreteMappingMicroflowParameter.JsonValueElementPath = concreteMappingMicroflowParameter.OldValueElementPath;
				}
			}
		}
	}
}
