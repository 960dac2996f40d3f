using Zenranix.Modeler.Core;
using System.Linq;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using System.Collections.Generic;

namespace Zenranix.Modeler.Integration
{
	/// <summary>
	/// Converts the value of old XmlExportMapping to new XmlExportMapping
	/// </summary>
	public class ConvertRootElementParameterMapping : OneTimeConversionBase
	{
		public override string Name
		{
			get { return "ConvertRootElementParameterMapping"; }
		}

		public override void Convert(IProject project)
		{
			foreach (var exportMapping in ConvertInternal(project))
			{
				FixIDs(exportMapping);
			}
		}

		/// <summary>
		/// Performs the actual conversion. Should only be called for the conversion plugins.
		/// </summary>
		/// <param name="project">The project to convert.</param>
		/// <returns>The storage objects that were converted and need to be saved (for 2 way conversion).</returns>
		public static IEnumerable<MappingDocument> ConvertInternal(IProject project)
		{
			// The list is materialised so the same documents can be converted and then returned
			// for saving.
			var exportMappings = project.GetDocuments<ExportMapping>(false, true).ToList();
			foreach (var exportMapping in exportMappings)
			{
				Convert(exportMapping);
			}
			return exportMappings;
		}

		private static void Convert(IMappingDocument mappingDocument)
		{
			foreach (var rootMappingElement in mappingDocument.RootMappingElements)
			{
				// Root elements without an entity are left with their existing object handling.
				if (rootMappingElement.EntityId != null)// only when it is an entity the handling should be set to 'Parameter' (if null it is a map or inheritance)
				{
					rootMappingElement.ObjectHandling = ObjectHandlingEnum.Parameter;
				}
			}
		}
	}
}
