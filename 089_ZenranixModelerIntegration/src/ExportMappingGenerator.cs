/*
 * Builds export mappings: it picks a unique document name in the folder's module, creates the
 * mapping, lets the base class build the element tree, and then marks the root element as the
 * parameter. Every element of the message definition gets an export element, and object elements
 * default to Find, with Error when nothing is found.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Integration
{
	public class ExportMappingGenerator : MappingGenerator<IExportMapping>
	{
		/// <summary>
		/// Resolved once per generator instance and used only to make the new document's name
		/// unique.
		/// </summary>
		private readonly INamedDocumentType ExportMappingDocumentType = ServiceLocator.ObsoleteResolve<DocumentTypeRegistry>().Get<ExportMapping>();

		public override IExportMapping Generate(IFolder folder, string suggestedName, MessageDefinition messageDefinition)
		{
			var name = folder.GetModule().GetUniqueDocumentName(ExportMappingDocumentType, suggestedName);
			var exportMapping = new ExportMapping(folder, name);
			Init(exportMapping, messageDefinition);
			return exportMapping;
		}

		protected override void Init(IExportMapping mapping, MessageDefinition messageDefinition)
		{
			base.Init(mapping, messageDefinition);
			// Relies on base.Init having added the root element, since First throws on an empty
			// collection.
			mapping.RootMappingElements.First().ObjectHandling = ObjectHandlingEnum.Parameter;
		}

		protected override ValueMappingElement CreateValueMappingElement(IMappingElementContainer container, IElement element)
		{
			return MappingElementFactory.Create<ExportValueMappingElement>(container, element);
		}

		protected override ObjectMappingElement CreateObjectMappingElement(IMappingElementContainer container, IElement element)
		{
			var objectMappingElement = MappingElementFactory.Create<ExportObjectMappingElement>(container, element);
			objectMappingElement.ObjectHandling = ObjectHandlingEnum.Find;
			objectMappingElement.ObjectHandlingBackup = ObjectHandlingBackupEnum.Error;
			return objectMappingElement;
		}
	}
}
