/*
 * Service describing the view entity source document type: its display name, and an identifier
 * factory that pairs the module's identifier with the document name.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
	[Service]
	public class ViewEntitySourceDocumentType : NamedDocumentType<ViewEntitySourceDocument>
	{
		public override LocalizableString Name
		{
			get
			{
				return "View entity source document";
			}
		}
		
		public override Identifier CreateIdentifier(IModule module, string name)
		{
			return new ViewEntitySourceDocumentIdentifier(module.Identifier, name);
		}
	}
}
