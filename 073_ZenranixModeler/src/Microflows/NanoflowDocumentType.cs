/*
 * Registers nanoflows as a document type with name, both icon sets, ordering weight and the common
 * category. Newly created nanoflows are initialized right after the base creates them. Identifiers
 * are built from the module identifier and name, and nanoflow changes never block updating a
 * running project.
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
	public class NanoflowDocumentType : MicroflowBaseDocumentType<Nanoflow>
	{
		public override Zenranix.Modeler.Internationalization.LocalizableString Name => "Nanoflow";

		public override Image Icon => Icons.Nanoflow;
		
		public override Eto.Drawing.Image EtoIcon => EtoIcons.Nanoflow;

		public override float Weight => 3;

		public override INamedDocumentCategory Category => DocumentTypeRegistry.CommonCategory;

		protected override Option<Nanoflow> CreateDocument(IFolder container, string suggestedName)
		{
			var result = base.CreateDocument(container, suggestedName);
			// Init runs only when the base produced a document; an empty option is returned
			// unchanged.
			if (result.HasValue)
				result.Value.Init();
			return result;
		}
		
		public override Identifier CreateIdentifier(IModule module, string name) => new NanoflowIdentifier(module.Identifier, name);

		public override bool AllowUpdatingRunningProject(IProject project, System.Collections.Generic.IEnumerable<System.Guid> changedDocumentsIDs, bool documentsWereDeleted)
		{
			return true;
		}
	}
}
