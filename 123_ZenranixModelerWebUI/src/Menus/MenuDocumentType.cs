/*
 * Service describing menu documents: it gives a fixed display name, builds identifiers from a
 * module plus a name, and puts no restriction on updating a running project.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Internationalization;
using System.Collections.Generic;

namespace Zenranix.Modeler.WebUI.Menus
{
	/// <summary>
	/// Type provider for Menu documents
	/// </summary>
	[Service]
	public class MenuDocumentType : NamedDocumentType<MenuDocument>
	{
		/// <inheritdoc />
		public override LocalizableString Name => "Menu";

		/// <summary>
		/// The identifier keeps the module's identifier rather than the module itself, together
		/// with the given name.
		/// </summary>
		public override Identifier CreateIdentifier(IModule module, string name)
		{
			return new MenuDocumentIdentifier(module.Identifier, name);
		}

		/// <inheritdoc />
		public override bool AllowUpdatingRunningProject(IProject project, IEnumerable<System.Guid> changedDocumentsIDs, bool documentsWereDeleted)
		{
			// all documents are allowed
			return true;
		}
	}
}
