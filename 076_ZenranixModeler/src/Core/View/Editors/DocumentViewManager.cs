/*
 * Routes edit requests either to a modal dialog or to a tabbed editor, depending on whether the
 * first provider registered for the document's exact runtime type has a modal editor. It also
 * resolves named type views, first from a cached lookup in the predefined list and then from the
 * extension provider. Its constructor subscribes to the global transaction manager. After every
 * commit or rollback it re-enables undo on all open documents and collects the project and
 * merge-editor documents whose undo manager took part. It then saves those documents or discards
 * their changes on the GUI thread while showing progress.
 */
namespace Zenranix.Modeler.Core.View.Editors
{
    using Zenranix.Common;
    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.Common;
    using Core.Gui;
    using Core.View.Common;
    using Internationalization;
    using Logging;
    using Undo;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;
    using UIFramework.Progress;
    using Utility;
    using Controls;
    using Operations;
    using Zenranix.Modeler.VersionControl.Status;
    using Zenranix.Modeler.Utility.Progress;

    [Service]
    internal class DocumentViewManager : IDocumentViewManager
    {
        private readonly IEnumerable<IDocumentViewProvider> documentViewProviders;
        private readonly IEnumerable<INamedDocumentTypeView> namedDocumentTypeViews;
        private readonly IExtensionDocumentViewProvider extensionDocumentViewProvider;
        private readonly IDocumentManager documentManager;
        private readonly ITabbedEditorManager tabbedEditorManager;
        private readonly IMergingDocumentsManager mergingDocumentsManager;
        private readonly IGlobalTransactionManager globalTransactionManager;
        private readonly IStorageUI storageUI;
        private readonly IProjectManager projectManager;
        private readonly IUpdaterFactory updaterFactory;
        private readonly IGuiThreadExecutor guiThreadExecutor;
        /// <summary>
        /// Keyed by the requested runtime type and filled through GetOrCreate in GetView(Type).
        /// </summary>
        private readonly Dictionary<Type, INamedDocumentTypeView> documentTypeViewsByType = new Dictionary<Type, INamedDocumentTypeView>();

        public DocumentViewManager(
            IEnumerable<IDocumentViewProvider> documentViewProviders,
            IEnumerable<INamedDocumentTypeView> namedDocumentTypeViews,
            IExtensionDocumentViewProvider extensionDocumentViewProvider,
            IDocumentManager documentManager,
            ITabbedEditorManager tabbedEditorManager,
            IMergingDocumentsManager mergingDocumentsManager,
            IGlobalTransactionManager globalTransactionManager,
            IStorageUI storageUI,
            IProjectManager projectManager,
            IUpdaterFactory updaterFactory,
            IGuiThreadExecutor guiThreadExecutor
            ) {
            this.documentViewProviders = documentViewProviders;
            this.namedDocumentTypeViews = namedDocumentTypeViews;
            this.extensionDocumentViewProvider = extensionDocumentViewProvider;
            this.documentManager = documentManager;
            this.tabbedEditorManager = tabbedEditorManager;
            this.mergingDocumentsManager = mergingDocumentsManager;
            this.globalTransactionManager = globalTransactionManager;
            this.storageUI = storageUI;
            this.projectManager = projectManager;
            this.updaterFactory = updaterFactory;
            this.guiThreadExecutor = guiThreadExecutor;

            // Both handlers run after every global transaction, not only after those started by
            // EditInModalEditor.
            globalTransactionManager.AfterCommit += AfterGlobalTransactionCommit;
            globalTransactionManager.AfterRollback += AfterGlobalTransactionRollback;
        }

        public bool HasModalEditor(IDocument document)
        {
            // A missing provider for the document's type, or a null one, counts as having no modal
            // editor.
            return GetProvider(document).ValueOrDefault()?.HasModalEditor ?? false;
        }

        public void EditDocument(IDocument document, FocusInfo focusInfo = default(FocusInfo))
        {
            // Null or invalid documents are ignored without any message.
            if (document == null || !this.documentManager.IsValidDocument(document))
            {
                return;
            }

            var module = document.GetModule();
            // A null module does not match this check, so such documents still go on to be edited.
            if (module?.IsImplementationModule == true)
            {
                // PM 49402. Showing unsaved change of opening sibling won't help, never save that branch document or switch to it.
                return;
            }

            // Look for document in merge editor and substitute it.
            IDocument mergeDocument;
            // The lookup is by ID, so the merge editor's copy is edited instead of the stored one,
            // and the provider is then chosen by that copy's type.
            if (mergingDocumentsManager.TryGetDocument(document.ID, out mergeDocument))
            {
                document = mergeDocument;
            }

            var provider = GetProvider(document);
            // Providers are matched on exact runtime type, so a document subclass without its own
            // provider falls through to the tabbed editor.
            if (provider.HasValue && provider.Value?.HasModalEditor == true)
            {
                this.EditInModalEditor(provider.Value, document, focusInfo);
            }
            else
            {
                this.EditInTabbedEditor(document, focusInfo);
            }
        }

        private void EditInModalEditor(IDocumentViewProvider provider, IDocument document, FocusInfo focusInfo)
        {
            // Produces a label such as "edit " followed by the document's type and name
            // description.
            var commandGroupName = "edit " + Description.TypeAndName(document, true, true);

            // HandleChange registers the document's undo manager before the dialog opens, and the
            // dialog's bool result is returned to DoConditionally.
            globalTransactionManager.DoConditionally(commandGroupName, () =>
            {
                globalTransactionManager.HandleChange(document.UndoManager);
                return provider.ShowModalEditor(document, focusInfo);
            });

            // Raised after the transaction call returns, whatever the dialog returned.
            document.RaiseContentsChanged();
        }

        private void EditInTabbedEditor(IDocument document, FocusInfo focusInfo)
        {
            var tabbedEditor = this.tabbedEditorManager.EditDocument(document);

#pragma warning disable S125
            // A null editor is tolerated only on macOS; on any other platform a null result would
            // throw at FocusElement.
            if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX) && tabbedEditor == null)
            {
                // On macOS users can sometimes close the tab faster than it is opened. This causes the tabbedEditor to be null. 
                // if this situation occurs we do not want the macOS client to crash.
                return;
            }
#pragma warning restore S125

            tabbedEditor.FocusElement(focusInfo);
        }

        private void AfterGlobalTransactionCommit(AfterGlobalTransactionEventArgs eventArgs)
        {
            AfterGlobalTransaction(eventArgs, changedDocuments =>
            {
                // This runs after AfterGlobalTransaction has re-enabled undo on every open
                // document. A single changed document that is open, or whose undo was already
                // enabled, is therefore not saved here, while two or more changed documents are
                // always saved.
                var foundOpenDocuments = changedDocuments.Count == 1 && changedDocuments[0].UndoManager.Enabled;

                if (foundOpenDocuments)
                {
                    // already saved with Save keyboard shortcut
                    return;
                }

                // The updater is created on the calling thread for the current project and then
                // used inside the GUI-thread callback.
                var updater = updaterFactory.Create(projectManager.Project);

#pragma warning disable CA1508
                // Saving goes through guiThreadExecutor so the progress display is driven from the
                // GUI thread.
                guiThreadExecutor.Execute(() => ProgressUtil.Do(true, false, b =>
                {
                    updater.SaveDocuments(changedDocuments, b);
                }));
#pragma warning restore CA1508
            });
        }

        private void AfterGlobalTransactionRollback(AfterGlobalTransactionEventArgs eventArgs)
        {
            AfterGlobalTransaction(eventArgs, documentsToRevert =>
            {
                guiThreadExecutor.Execute(() => ProgressUtil.Do(true, false, info =>
                {
                    // Progress is reported per document as done out of total; for example, 2 of 5
                    // after the second discard.
                    for (var i = 0; i < documentsToRevert.Count; i++)
                    {
                        var document = documentsToRevert[i];
                        this.storageUI.DiscardChanges(document);
                        info.ReportProgress(i + 1, documentsToRevert.Count);
                    }
                }));
            });
        }

        private void AfterGlobalTransaction(
            AfterGlobalTransactionEventArgs eventArgs,
            Action<List<IDocument>> handleAffectedDocuments)
        {
            // The transaction has been committed or rolled back so any editor considered to be modal can be canceled, 
            // since it might show outdated information. Update of affected editors will be handled by each document.
            foreach (var document in this.documentManager.GetOpenDocuments())
            {
                // This runs before the project null check, so undo is re-enabled even while the
                // application is loading or closing.
                document.UndoManager.Enabled = true;
            }

            if (this.projectManager.Project == null)
            {
                // application is closing or still loading
                return;
            }

            // The candidates are every stored document of the project plus those open in the merge
            // editor, kept only when their undo manager took part in the transaction.
            var changedDocuments =
                projectManager.Project
                    .GetAllStorageObjects<IDocument>()
                    .Concat(this.mergingDocumentsManager.GetMergingDocuments())
                    .Where(d => eventArgs.AffectedUndoManagers.Contains(d.UndoManager))
                    .ToList();

            if (changedDocuments.Count == 0)
            {
                // in the rare case that only something in the launchpad changed
                return;
            }

            // Called only with a non-empty list.
            handleAffectedDocuments(changedDocuments);
        }

        private Option<IDocumentViewProvider> GetProvider(IDocument document)
        {
            // Takes the first provider whose DocumentType equals the exact runtime type; base
            // types and interfaces do not match.
            return Option.From(documentViewProviders.FirstOrDefault(p => p.DocumentType == document.GetType()));
        }

        public INamedDocumentTypeView GetView<TDocument>() where TDocument : INamedDocument
        {
            return GetView(typeof(TDocument));
        }

        public INamedDocumentTypeView GetView(INamedDocument document)
        {
            return GetView(document.GetType());
        }

        public INamedDocumentTypeView GetView(Type type)
        {
            // SingleOrDefault throws if two predefined views declare the same type.
            var predefinedView = this.documentTypeViewsByType.GetOrCreate(
                type, 
                t => namedDocumentTypeViews.SingleOrDefault(x => x.Type == t));

            if (predefinedView != null)
            {
                return predefinedView;
            }

            // Reached only when no predefined view exists for the type.
            var customViewOption = this.extensionDocumentViewProvider.GetTypeViewFor(type);
            if (customViewOption != Option<INamedDocumentTypeView>.None && customViewOption.HasValue)
            {
                return customViewOption.Value;
            }

            // Null when neither source has a view, so callers must handle null.
            return null;
        }
    }
}
