/*
 * Picks and opens the editor for a document. EditDocument first swaps in the merge manager's
 * instance for the same ID, then tries an enabled view provider (modal dialog or tab), then a
 * registered type view, and otherwise hands the document to the tab manager. A modal edit runs
 * inside a named global transaction and discards the document's changes unless the dialog ends
 * with OK. GetView resolves named type views by exact type, then by a single interface
 * implementer, then through the extension provider.
 */
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Status;
using Zenranix.Modeler.Operations;
using System;
using Zenranix.Modeler.Utility.Undo;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Core.View.Common;

namespace Zenranix.Modeler.Common
{
	public class EditDocumentArgs : EventArgs
	{
		public IDocument Document { get; }
		public object FocusObject { get; }
		public Func<TabbedEditorControl> CreateTabbedEditor { get; }
		public bool IsProcessed { get; set; }

		public EditDocumentArgs(IDocument document, object focusObject, Func<TabbedEditorControl> createTabbedEditor)
		{
			Document = document;
			FocusObject = focusObject;
			CreateTabbedEditor = createTabbedEditor;
		}
	}

	[Service]
	internal class DocumentViewManager : IDocumentViewManager
	{
		private readonly IDocumentTypeRegistry documentTypeRegistry;
		private readonly IEnumerable<IDocumentViewProvider> documentViewProviders;
		private readonly IEnumerable<INamedDocumentTypeView> namedDocumentTypeViews;
		private readonly IExtensionDocumentViewProvider extensionDocumentViewProvider;
		private readonly IDocumentManager documentManager;
		private readonly ITabbedEditorManager tabbedEditorManager;
		private readonly IMergingDocumentsManager mergingDocumentsManager;
		private readonly IConflictStatusBarControlFactory conflictStatusBarControlFactory;
		private readonly ICrossPlatformYesNo crossPlatformYesNo;
		private readonly IGlobalTransactionManager globalTransactionManager;
		private readonly IStorageUI storageUI;

		public DocumentViewManager(IDocumentTypeRegistry documentTypeRegistry, IEnumerable<IDocumentViewProvider> documentViewProviders,
			IDocumentManager documentManager, ITabbedEditorManager tabbedEditorManager, IMergingDocumentsManager mergingDocumentsManager,
			IConflictStatusBarControlFactory conflictStatusBarControlFactory, ICrossPlatformYesNo crossPlatformYesNo, IGlobalTransactionManager globalTransactionManager, IStorageUI storageUI,
			IEnumerable<INamedDocumentTypeView> namedDocumentTypeViews, IExtensionDocumentViewProvider extensionDocumentViewProvider)
		{
			this.namedDocumentTypeViews = namedDocumentTypeViews;
			this.extensionDocumentViewProvider = extensionDocumentViewProvider;
			this.documentTypeRegistry = documentTypeRegistry;
			this.documentViewProviders = documentViewProviders;
			this.documentManager = documentManager;
			this.tabbedEditorManager = tabbedEditorManager;
			this.mergingDocumentsManager = mergingDocumentsManager;
			this.conflictStatusBarControlFactory = conflictStatusBarControlFactory;
			this.crossPlatformYesNo = crossPlatformYesNo;
			this.globalTransactionManager = globalTransactionManager;
			this.storageUI = storageUI;
		}

		/// <summary>
		/// An enabled provider takes precedence. Without one, the type view decides; without that
		/// the document opens in a tab (an extension's editor).
		/// </summary>
		public bool HasModalEditor(IDocument document) {
			return GetProvider(document)?.HasModalEditor ?? GetTypeView(document)?.HasModalEditor ?? false;
		}

		public void EditDocument(IDocument document, FocusInfo focusInfo, bool isNew = false)
		{
			if (document == null) {
				return;
			}
			IDocument currentDocument;
			// When the merge manager holds a document with this ID, that instance is edited
			// instead of the one passed in.
			if (mergingDocumentsManager.TryGetDocument(document.ID, out currentDocument)) {
				document = currentDocument;
			}

			IDocumentViewProvider provider = GetProvider(document);
			if (provider != null) {
				if (provider.HasModalEditor) {
					EditInModalEditor(provider, document, focusInfo);
				} else {
					EditInTabbedEditor(provider, document, focusInfo);
				}
				// Runs after either branch; for a modal editor that is after the dialog has
				// closed, because ShowDialog blocks.
				provider.AfterEditorOpened(document, isNew);
			} else if (GetTypeView(document) is { } typeView) {
				typeView.Edit(document, focusInfo, isNew);
			} else {
				// A document the IDE has no editor for (an extension's) opens in a tab: the tab manager asks the extensions' editors.
				tabbedEditorManager.EditDocument(document).FocusElement(focusInfo);
			}
		}

		private void EditInModalEditor(IDocumentViewProvider provider, IDocument document, FocusInfo focusInfo) {
			string undoTransactionName = "edit " + document.TypeAndName(true, true);
			// The transaction name reads "edit " plus the document's type and name; ok is false
			// when the dialog returns anything other than OK.
			bool ok = globalTransactionManager.DoConditionally(undoTransactionName, () => ShowModalEditorForm(provider, document, focusInfo));

			if (!ok) {
				storageUI.DiscardChanges(document);
			}

			// Undo is enabled on every open document whatever the dialog's outcome, and
			// ContentsChanged is raised even after a discard.
			foreach (IDocument openDocument in documentManager.GetOpenDocuments()) {
				openDocument.UndoManager.Enabled = true;
			}
			document.RaiseContentsChanged();
		}

		private void EditInTabbedEditor(IDocumentViewProvider provider, IDocument document, FocusInfo focusInfo) {
			// On the cross-platform path the provider's own tabbed editor is not used; the tab
			// manager builds the editor. Otherwise the main GUI receives a factory that calls the
			// provider.
			if (crossPlatformYesNo.IsCrossPlatform) {
				tabbedEditorManager.EditDocument(document).FocusElement(focusInfo);
			} else {
				ModelerGui.Instance.TabbedEditDocument(document, () => provider.CreateTabbedEditor(document), focusInfo);
			}
		}

		private bool ShowModalEditorForm(IDocumentViewProvider provider, IDocument document, FocusInfo focusInfo) {
			// The form wraps the provider's modal editor and is disposed once the dialog returns.
			using (ModalEditorForm form = new ModalEditorForm(provider.CreateModalEditor(document, focusInfo), focusInfo, storageUI, conflictStatusBarControlFactory)) {
				return form.ShowDialog() == System.Windows.Forms.DialogResult.OK;
			}
		}

		public INamedDocumentTypeView GetView<TDocument>() where TDocument : INamedDocument
		{
			return GetView(typeof(TDocument));
		}

		public INamedDocumentTypeView GetView(INamedDocument document)
		{
			return GetView(document.GetType());
		}

		/// <summary>
		/// A view registered for the type itself wins; for an interface, the one view whose
		/// document class implements it is taken. A type with neither gets the view of the loaded
		/// extension that edits it (a business event service); null when none does: the explorer
		/// leaves it out.
		/// </summary>
		public INamedDocumentTypeView GetView(Type type)
		{
			var view = namedDocumentTypeViews.FirstOrDefault(v => v.Type == type);
			if (view == null && type.IsInterface)
			{
				// SingleOrDefault throws when more than one view's type implements the interface.
				view = namedDocumentTypeViews.SingleOrDefault(v => type.IsAssignableFrom(v.Type));
			}
			// The extension lookup runs only when neither match found a view.
			return view ?? extensionDocumentViewProvider.GetTypeViewFor(type).ValueOrDefault();
		}

		private IDocumentViewProvider GetProvider(IDocument document) {
			// Matching uses the exact runtime type, so a provider for a base class never serves a
			// subclass; disabled providers are skipped, and the first match in injection order
			// wins.
			return documentViewProviders.FirstOrDefault(p => p.DocumentType == document.GetType() && p.IsEnabled);
		}

		private IDocumentTypeView GetTypeView(IDocument document) {
			// Null for a registered type that is not an IDocumentTypeView, as for a missing one.
			return documentTypeRegistry.Get(document) as IDocumentTypeView;
		}
	}
}
