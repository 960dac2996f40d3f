/*
 * Service describing the XML schema document kind: its display name, its place in the resources
 * category, and how an identifier is built from a module identifier and a name.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
	[Service]
	public class MxXmlSchemaDocumentType : NamedDocumentType<MxXmlSchema>, IMxXmlSchemaDocumentType, INamedDocumentType, IDocumentType
	{
		public override LocalizableString Name => "XML schema";

		public override INamedDocumentCategory Category => DocumentTypeRegistry.ResourcesCategory;

		public override Identifier CreateIdentifier(IModule module, string name)
		{
			return new XmlSchemaIdentifier(module.Identifier, name);
		}
	}
}
