/*
 * Registers microflows as a document type service: it supplies the display name "Microflow" and
 * builds a MicroflowIdentifier from a module's identifier and a name. The usages provider is
 * passed on to the server-side base type.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
namespace Zenranix.Modeler.Microflows
{
	[Service]
	public class MicroflowDocumentType : ServerSideMicroflowDocumentType<Microflow>
	{
		public override LocalizableString Name
		{
			get
			{
				return "Microflow";
			}
		}

		public MicroflowDocumentType(IUsagesProvider usagesProvider) : base(usagesProvider)
		{
		}

		public override Identifier CreateIdentifier(IModule module, string name)
		{
			return new MicroflowIdentifier(module.Identifier, name);
		}
	}
}
