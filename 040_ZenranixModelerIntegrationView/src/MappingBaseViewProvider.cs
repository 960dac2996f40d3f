/*
 * Shared base for mapping document view providers. Mappings open in a tabbed editor rather than a
 * modal one, and the provider is enabled only when the injected switch reports cross-platform
 * mode. ViewFactory builds both the tabbed editor view and the parameters view, each receiving the
 * document under the "MappingDocument" key. The editor view is cast to MappingDocumentEditor and
 * hosted with the injected conflict status bar factory.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Editors;
using Zenranix.Modeler.Core.View;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.Core.View.VersionControl;
using Zenranix.Modeler.TabbedEditors;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
	internal abstract class MappingBaseViewProvider<TMappingDocument> : DocumentViewProviderBase<TMappingDocument> where TMappingDocument : IMappingDocument
	{
		private readonly ICrossPlatformYesNo crossPlatformYesNo;
		private readonly IConflictStatusBarFactory conflictStatusBarFactory;
		public override bool HasModalEditor => false;
		public override bool IsEnabled => crossPlatformYesNo.IsCrossPlatform;

		protected MappingBaseViewProvider(ICrossPlatformYesNo crossPlatformYesNo, IConflictStatusBarFactory conflictStatusBarFactory)
		{
			this.crossPlatformYesNo = crossPlatformYesNo;
			this.conflictStatusBarFactory = conflictStatusBarFactory;
		}

		public override void AfterEditorOpened(IDocument document, bool isNew)
		{
			// Only a new document opens the ImportMappingParameters view, and this holds for every
			// mapping type that derives from this base.
			if (isNew)
			{
				var viewParams = new ViewParameters();
				viewParams.AddParameter("MappingDocument", document);
				ViewFactory.CreateView(ViewType.ImportMappingParameters, viewParams);
			}
		}

		protected override ITabbedEditor CreateTabbedEditor(TMappingDocument document)
		{
			var viewParams = new ViewParameters();
			viewParams.AddParameter("MappingDocument", document);
			var editor = (MappingDocumentEditor)ViewFactory.CreateView(ViewType.MappingDocument, viewParams);
			return new HostedTabbedEditor(conflictStatusBarFactory, editor);
		}
	}
}
