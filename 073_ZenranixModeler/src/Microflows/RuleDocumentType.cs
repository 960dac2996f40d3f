/*
 * Registers rules as a document type with name, both icon sets, the resources category and weight.
 * New rules are initialized right after creation, and identifiers are built from the module
 * identifier and name.
 */
using System.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
	[Service]
	public class RuleDocumentType : ServerSideMicroflowDocumentType<Rule>
	{
		public override Zenranix.Modeler.Internationalization.LocalizableString Name => "Rule";

		public override Image Icon => Icons.Rule;
		
		public override Eto.Drawing.Image EtoIcon => EtoIcons.Rule;

		public override INamedDocumentCategory Category => DocumentTypeRegistry.ResourcesCategory;

		public override float Weight => 2;

		protected override Option<Rule> CreateDocument(IFolder container, string suggestedName)
		{
			var result = base.CreateDocument(container, suggestedName);
			// Init runs only when the base returned a document; an empty option passes through
			// unchanged.
			if (result.HasValue)
				result.Value.Init();
			return result;
		}
		
		public override Identifier CreateIdentifier(IModule module, string name) => new RuleIdentifier(module.Identifier, name);
	}
}
