using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Documents.Layouts
{
	/// <summary>
	/// Type provider for Layout documents; the editor comes from the layout view provider.
	/// </summary>
	[Service]
	public class LayoutDocumentType : NamedDocumentType<Layout>
	{
		/// <inheritdoc />
		public override LocalizableString Name => "Layout";

		public override INamedDocumentCategory Category => DocumentTypeRegistry.PageResourcesCategory;

		public override Identifier CreateIdentifier(IModule module, string name)
		{
			return new LayoutIdentifier(module.Identifier, name);
		}

		/// <inheritdoc />
		public override bool AllowUpdatingRunningProject(IProject project, IEnumerable<Guid> changedDocumentsIDs, bool documentsWereDeleted)
		{
			// all documents are allowed
			return true;
		}
	}
}
