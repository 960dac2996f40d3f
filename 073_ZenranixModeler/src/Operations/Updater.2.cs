/*
 * Applies edits to documents and saves them to the project database, sending documents that are
 * being merged to the merging manager instead. Every public entry point goes through the private
 * UpdateDocuments. It splits off merging documents and commits them, then opens the database once
 * and runs the per-document step on the rest, reporting progress as it goes. Apply runs the edit
 * inside an undo step and, when saving, checks that document's invariants, writes it and marks its
 * undo history saved. Afterwards the structure-changed event is raised, and for version-controlled
 * projects the status of the written documents is refreshed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MoreLinq.Extensions;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Dispatching;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.Status;
using Zenranix.Modeler.Undo;
using Description = Zenranix.Modeler.Utility.Description;

namespace Zenranix.Modeler.Operations
{
	public class Updater : IUpdater
	{
		private readonly IInvariantChecker invariantChecker;
		private readonly IStatusCacheManager statusCacheManager;
		private readonly OnlineServices.IOnlineServicesManager onlineServicesManager;
		private readonly IMergingDocumentsManager mergingDocumentsManager;
		private readonly IProject project;

		public Updater(IProject project, IInvariantChecker invariantChecker, IStatusCacheManager statusCacheManager,
			OnlineServices.IOnlineServicesManager onlineServicesManager, IMergingDocumentsManager mergingDocumentsManager)
		{
			this.project = project;

			this.invariantChecker = invariantChecker;
			this.statusCacheManager = statusCacheManager;
			this.onlineServicesManager = onlineServicesManager;
			this.mergingDocumentsManager = mergingDocumentsManager;
		}

		/// <summary>
		/// Apply changes to a document using some action and save.
		/// Never call UndoManager functions inside the action, because it will just clear the undo stack
		/// inside the UndoManager.Do.
		/// </summary>
		public void UpdateDocument(IDocument document, string undoDescription, Action action, IProgressInfo info = null)
		{
			UpdateDocuments("Updating document", ObjectUtil.Singleton(document), undoDescription, _ => action(), info: info);
		}

		public void SaveDocuments(IEnumerable<IDocument> documents, IProgressInfo info = null)
		{
			// Passing a null action means nothing is edited, only checked and saved, so the empty
			// undo description is never used.
			UpdateDocuments("Saving documents", documents, info, (db, document) => Apply(db, document, "", null, true));
		}

		public void UpdateDocuments<TDocument>(string what, IEnumerable<TDocument> documents, string undoDescription, [InstantHandle] Action<TDocument> action, bool save = true, IProgressInfo info = null) where TDocument : Modeler.Common.IDocument
		{
			UpdateDocuments(what, documents, info, (db, document) => Apply(db, document, undoDescription, () => action(document), save));
		}
		
		private void UpdateDocuments<TDocument>(string what, IEnumerable<TDocument> _documents, [CanBeNull] IProgressInfo info, Action<Database, TDocument> action) where TDocument : Modeler.Common.IDocument
		{
			info?.ReportMessage(what + "…");

			(List<TDocument> mergingDocuments, List<TDocument> projectDocuments) = _documents
				.ToList()
				.Partition(d => mergingDocumentsManager.IsDocumentMerging(d.ID),
					(merging, other) => (merging.ToList(), other.ToList()));
			
			// The edit action never runs on merging documents; they only have their pending merge
			// committed.
			foreach (TDocument document in mergingDocuments)
			{
				mergingDocumentsManager.CommitChanges(document.ID);
			}

			// When every document is merging, or there are none, the method returns without
			// opening the database, raising structure change or refreshing status.
			if (!projectDocuments.Any()) return;

			Database.Do(project.FilePath, true,
				db =>
				{
					var numberProcessed = 0;
					int total = projectDocuments.Count();
					foreach (TDocument document in projectDocuments)
					{
						action(db, document);
						// Progress is reported after each document: with three documents it
						// reports 1/3, 2/3, then 3/3.
						info?.ReportProgress(++numberProcessed, total);
					}
				});
			// The structure-changed event is raised once, after all documents have been written.
			project.RaiseStructureChanged();

			if (onlineServicesManager.IsVersionControlled(project))
			{
				statusCacheManager.RefreshUnits(projectDocuments);
			}
		} 
		
		/// <param name="document">The document which is going to be updated (See action).</param>
		/// <param name="action">Action which updates the document</param>
		/// <param name="save">Should this method save the document</param>
		private void Apply(IDatabase db, IDocument document, string undoDescription, Action action, bool save)
		{
			// With a null action, no undo step is recorded.
			if (action != null)
			{
				UndoManager.Do(document, undoDescription, action);
			}

			// With save false, the edit stays in memory, and the document is neither written nor
			// marked as saved.
			if (save)
			{
                // Only violations of objects in this document block its save, and throw before
                // anything is written.
                List<InvariantViolation> invalidObjects = invariantChecker.CheckInvariants(project).Where(v => (v.Object as IDocumentObject)?.GetDocument() == document).ToList();
                if (invalidObjects.Any())
                {
                    throw new InvariantViolationException($"Saving {Description.TypeAndName(document)} failed because it contains one or more invalid objects.", invalidObjects);
                }

                db.Save(document);
				// Marking as saved happens only after Save returns, so a failed check or write
				// leaves the document marked unsaved.
				document.UndoManager.MarkAsSaved();
			}
		}
	}
}
