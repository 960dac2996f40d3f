/*
 * Identifies a Template by a module identifier and a name, both passed unchanged to the generic
 * base.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ExcelDataImporter.Model
{
	[UIName("Template")]
	public class TemplateIdentifier : NamedDocumentIdentifier<TemplateIdentifier, Template>
	{
		public TemplateIdentifier(ModuleIdentifier moduleIdentifier, string name)
			: base(moduleIdentifier, name)
		{
		}
	}
}
