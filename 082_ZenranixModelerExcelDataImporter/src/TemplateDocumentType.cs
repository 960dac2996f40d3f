/*
 * Registers Template as a named document type under the resources category. CreateIdentifier
 * builds the same module-plus-name identifier that Template.Identifier returns.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ExcelDataImporter.Model
{
	[Service]
	public class TemplateDocumentType : NamedDocumentType<Template>
	{
		public override LocalizableString Name => "Data importer document";

		public override INamedDocumentCategory Category => DocumentTypeRegistry.ResourcesCategory;

		public override Identifier CreateIdentifier(IModule module, string name)
		{
			return new TemplateIdentifier(module.Identifier, name);
		}
	}
}
