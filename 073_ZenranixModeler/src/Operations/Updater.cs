/*
 * Applies edits to a batch of one project's documents and writes them to the project's database.
 * Every public method funnels into the private UpdateDocuments. That method drops documents from
 * protected modules, commits pending merge changes for merging documents, and runs the
 * per-document action for the rest inside a single databaseManager.Do call, reporting progress as
 * it goes. Each action may record an undoable change, then save the document and mark its undo
 * history as saved. After the database work it can raise the structure-changed event, then raises
 * a project file change for the written documents.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.Status;
using MoreLinq.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Operations
{
    public class Updater : IUpdater
    {
        private readonly Core.IProjectManager projectManager;
        private readonly IMergingDocumentsManager mergingDocumentsManager;
        private readonly Core.IProject project;
        private readonly IDatabaseManager databaseManager;

        public Updater(
            Core.IProject project,
            IDatabaseManager databaseManager,
            Core.IProjectManager projectManager,
            IMergingDocumentsManager mergingDocumentsManager
        )
        {
            this.project = project;
            this.databaseManager = databaseManager;
            this.projectManager = projectManager;
            this.mergingDocumentsManager = mergingDocumentsManager;
        }

        public void UpdateDocument(IDocument document, string undoDescription, Action action, IProgressInfo info = null, bool raiseStructureChanged = true)
        {
            // Wraps the document in a one-element sequence; the action ignores its argument
            // because the closure already holds the work.
            UpdateDocuments("Updating document", ObjectUtil.Singleton(document), undoDescription, _ => action(), info: info, raiseStructureChanged: raiseStructureChanged);
        }

        public void SaveDocuments(IEnumerable<IDocument> documents, IProgressInfo info = null)
        {
            // Saving records no undo step, since Apply receives a null action, and the
            // structure-changed event is always requested.
            UpdateDocuments("Saving documents", documents, info, (db, document) => Apply(db, document, string.Empty, null, true), true);
        }

        public void UpdateDocuments<TDocument>(string what, IEnumerable<TDocument> documents, string undoDescription, [InstantHandle] Action<TDocument> action, bool save = true, IProgressInfo info = null, bool raiseStructureChanged = true)
            where TDocument : IDocument
        {
            UpdateDocuments(what, documents, info, (db, document) => Apply(db, document, undoDescription, () => action(document), save), raiseStructureChanged);
        }

        private void UpdateDocuments<TDocument>(string what, IEnumerable<TDocument> _documents, [CanBeNull] IProgressInfo info, Action<IDatabase, TDocument> action, bool raiseStructureChanged)
           where TDocument : IDocument
        {
            info?.ReportMessage(what + "…");
            // Materialises the filtered list once, then splits it into merging documents and the
            // rest. Example: five inputs with one protected and one merging leave three to write.
            var (merging, projectDocuments) = _documents.Where(IsNotFromProtectedModule).ToList().Partition(d => mergingDocumentsManager.IsDocumentMerging(d.ID), (merging, other) => (merging.ToList(), other.ToList()));

            foreach (var d in merging)
            {
                mergingDocumentsManager.CommitChanges(d.ID);
            }

            // When every document was protected or merging, nothing is written and no events are
            // raised.
            if (!projectDocuments.Any())
            {
                return;
            }

            databaseManager.Do(
                project.FilePath, db =>
                {
                    // Progress counts from 1 up to the number of written documents, for example
                    // 1/3, 2/3, 3/3.
                    int i = 0, max = projectDocuments.Count();
                    foreach (var document in projectDocuments)
                    {
                        action(db, document);
                        info?.ReportProgress(++i, max);
                    }
                }
            );

            if (raiseStructureChanged)
            {
                project.RaiseStructureChanged();
            }

            projectManager.RaiseProjectFileChanged(projectDocuments);
        }

        /// <summary>
        /// Any exception while resolving the module counts as not protected, so that document is
        /// kept.
        /// </summary>
        private bool IsNotFromProtectedModule<TDocument>(TDocument document)
           where TDocument : IDocument
        {
            try
            {
                Core.IModule m = document.GetModule();
                return m == null || m.Type != Projects.ModuleType.Protected;
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// The undo step runs before saving so the saved state includes the change, and MarkAsSaved
        /// follows Save so the undo history marks a state that was actually written.
        /// </summary>
        private void Apply(IDatabase db, IDocument document, string undoDescription, Action action, bool save)
        {
            if (action != null)
            {
                UndoManager.Do(document, undoDescription, action);
            }

            if (save)
            {
                db.Save(document);
                document.UndoManager.MarkAsSaved();
            }
        }
    }
}
