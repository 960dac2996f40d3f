/*
 * Sets UseMtom on each imported web service to whether any schema element reachable from its WSDL
 * schema declares non-empty expected content types. The search goes depth first through each
 * element's schema type children. One visited set is shared across the whole search, so shared or
 * recursive types are examined once and cycles end.
 */
using System.Collections.Generic;
using System.Linq;

using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
	public class ConvertExpectedContentTypesToUseMtom : OneTimeConversionBase
	{
		public override string Name => nameof(ConvertExpectedContentTypesToUseMtom);

		public override void Convert(IProject project)
		{
			foreach (var importedWebService in ProjectUtil.GetDocuments<IImportedWebService>(project, false, true).ToList())
			{
				PerformConvert(importedWebService);
				FixIDs(importedWebService);
			}
		}

		public void PerformConvert(IImportedWebService importedWebService)
		{
			var visited = new HashSet<ISchemaElement>();
			// A missing WSDL description, schema or element list makes the chain null, and ??
			// false turns that into false.
			importedWebService.UseMtom = importedWebService.WsdlDescription
				?.Schema?.SchemaElements?.Any(e => FindNotEmptyExpectedContentTypes(e, visited)) ?? false;
		}

		private static bool FindNotEmptyExpectedContentTypes(ISchemaElement element, HashSet<ISchemaElement> visited)
		{
			if (element == null || visited.Contains(element))
			{
				return false;
			}

			if (!string.IsNullOrEmpty(element.ExpectedContentTypes))
			{
				return true;
			}

			visited.Add(element);

			// An element with no schema type or no children gives null, which == true maps to
			// false. Any match stops the Any early.
			return element.SchemaType?.SchemaElement?.Children?.Any(e => FindNotEmptyExpectedContentTypes(e, visited)) == true;
		}
	}
}
