/*
 * Shared base for folders that keeps ordered lists of subfolders and documents, exposes both to
 * the storage layer, and answers recursive document queries. Each add and remove comes in two
 * forms. The plain form only changes a list. The transactional form first fetches the running
 * model transaction, then changes the list, marks the unit added or removed, and registers the
 * opposite change as rollback. AddDocument can also save the document and raise project events.
 * Check reports subfolders that share a name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.TransactionService;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Projects
{
	/// <summary>
	/// The purpose of this class is purely to prevent privileged access to the Folders / Documents properties from within helper helper classes like FolderProxy, FolderStub etc.
	/// </summary>
	
	[ModelClass("Projects", "FolderBase", SdkName="Projects$FolderBase")]
	public abstract class FolderBase : StorageUnit, IFolder
	{
		/// <summary>
		/// Both lists are owned here; the storage properties below hand out these same instances,
		/// so storage reads and fills them directly.
		/// </summary>
		private readonly IList<Folder> folders;
		private readonly IList<NamedDocument> documents;

		protected FolderBase(IStorageUnit container) :
			base(container)
		{
			folders = new List<Folder>();
			documents = new List<NamedDocument>();
		}

		public abstract string Name { get; set; }

		public abstract IModule GetModule();

		public abstract IProject GetProject();

		#region Storage

		[ModelProperty("Folders", RetentionType.Structure, SdkName="folders", IsPublic=true)]
		private IList<Folder> FoldersStorage
		{
			get { return this.folders; }
		}

		[ModelProperty("Documents", RetentionType.Structure, SdkName="documents", IsPublic=true)]
		private IList<NamedDocument> DocumentsStorage
		{
			get { return this.documents; }
		}

		public override IStorageUnit StorageContainer
		{
			get
			{
				// Reads and writes of the container go through ProjectStructureManager, and the
				// setter hands it a callback that stores the value in the base property.
				return ProjectStructureManager.GetUnitContainer(this, base.StorageContainer);
			}
			set
			{
				ProjectStructureManager.SetUnitContainer(this, value, () =>
				base.StorageContainer = value);
			}
		}

		#endregion

		#region IFolder Members

		IEnumerable<IConcreteFolder> IFolder.Folders
		{
			get { return this.folders; }
		}

		/// <summary>
		/// Returns all documents in this folder and (optionally) all folders below.
		/// </summary>
		public IEnumerable<INamedDocument> GetDocuments(bool recursive = true, bool includeExcluded = false)
		{
			// ToArray snapshots each list, so items added or removed while the caller iterates do
			// not break the loop. Results are lazy: this folder's documents come first, then each
			// subfolder depth-first in list order. A folder A holding d1 and a subfolder B holding
			// d2 yields d1, then d2.
			foreach (var doc in this.documents.ToArray())
			{
				if (includeExcluded || !doc.Excluded)
				{
					yield return doc;
				}
			}
			if (recursive)
			{
				foreach (var folder in this.folders.ToArray())
				{
					foreach (var doc in folder.GetDocuments(true, includeExcluded))
					{
						yield return doc;
					}
				}
			}
		}

		public IList<string> GetFolderNames()
		{
			// Builds a new list on each call, in folder order, with duplicate names kept.
			return this.folders.Select(f => f.Name).ToList();
		}

		IModule IFolder.GetModule()
		{
			return this.GetModule();
		}

		/// <summary docname='IFolder.AddFolder(IConcreteFolder)'>
		/// Added in version 3.0
		/// </summary>
		public void AddFolder(IConcreteFolder folder)
		{
			// The container is set before the folder joins the list. The cast accepts only Folder
			// instances, so any other IConcreteFolder throws InvalidCastException.
			folder.Container = this;
			this.folders.Add((Folder) folder);
		}

		/// <summary docname='IFolder.AddFolderInTransaction(IConcreteFolder)'>
		/// Added in version 3.0
		/// </summary>
		public void AddFolderInTransaction(IConcreteFolder folder)
		{
			// The transaction is fetched before the folder is added, so nothing changes if that
			// call throws.
			var modelTransaction = modelTransactionService.Value.VerifyTransactionRunning();
			
			AddFolder(folder);
			modelTransaction.MarkUnitAsAdded(folder);
			modelTransaction.AddRollbackAction(() => RemoveFolder(folder));
		}

		/// <summary docname='IFolder.RemoveFolder(IConcreteFolder)'>
		/// Added in version 3.0
		/// </summary>
		public void RemoveFolder(IConcreteFolder folder)
		{
			// Removes the first match and does nothing if the folder is absent; the folder's
			// Container is left as it was.
			this.folders.Remove((Folder) folder);
		}

		/// <summary docname='IFolder.RemoveFolderInTransaction(IConcreteFolder)'>
		/// Added in version 3.0
		/// </summary>
		public void RemoveFolderInTransaction(IConcreteFolder folder)
		{
			var modelTransaction = modelTransactionService.Value.VerifyTransactionRunning();

			RemoveFolder(folder);
			modelTransaction.MarkUnitAsRemoved(folder);
			// Rolling back re-adds the folder through AddFolder, which appends it at the end of
			// the list.
			modelTransaction.AddRollbackAction(() => AddFolder(folder));
		}
		
		/// <summary docname='IFolder.CreateDocument(System.String,System.Func{``0,System.Boolean})'>
		/// Added in version 3.0
		/// </summary>
		public Option<TDocument> CreateDocument<TDocument>(string suggestedName = null, Func<TDocument, bool> initDocument = null)
			where TDocument : class, INamedDocument
		{
			// The created document is not added to this folder here; callers such as
			// CreateAndSaveDocument add it afterwards. None is returned when the view creates
			// nothing or initDocument returns false.
			var documentType = ServiceLocator.ObsoleteResolve<IDocumentViewManager>().GetView<TDocument>();
			if (suggestedName == null)
			{
				suggestedName = documentType.NamePrefix;
			}
			var document = documentType.CreateDocument(this, suggestedName);
			if (!document.HasValue)
			{
				return Option.None;
			}

			var documentCasted = (TDocument)document.Value;
			if (initDocument != null && !initDocument(documentCasted))
			{
				return Option.None;
			}
			return documentCasted;
		}

		private void AddDocumentToModel(INamedDocument document)
		{
			document.Container = this;
			documents.Add((NamedDocument)document);
		}

		/// <summary docname='IFolder.AddDocument(IConcreteFolder)'>
		/// Added in version 3.0
		/// </summary>
		public void AddDocument(INamedDocument document, bool save = false, bool raiseStructureChanged = false, bool raiseSaveEvents = true, bool raiseDocumentAdded = true, bool addedByUser = true, IProgressInfo info = null, Option<DocumentCreatedAnalyticsEvent.Source> source = new Option<DocumentCreatedAnalyticsEvent.Source>())
		{
			// Steps run in this order: add to the list, optionally save, then raise
			// structure-changed and document-added, so handlers already find the document in
			// place.
			AddDocumentToModel(document);

			if (save)
			{
				ServiceLocator.ObsoleteResolve<IStorageUI>().SaveUnit(GetProject(), document, info, raiseSaveEvents);
			}
			if (raiseStructureChanged)
			{
				GetProject().RaiseStructureChanged(null);
			}
			if (raiseDocumentAdded)
			{
				GetProject().RaiseDocumentAdded(document, addedByUser, source);
			}
		}

		/// <summary docname='IFolder.AddDocumentInTransaction(INamedDocument)'>
		/// Added in version 3.0
		/// </summary>
		public void AddDocumentInTransaction(INamedDocument document)
		{
			var modelTransaction = modelTransactionService.Value.VerifyTransactionRunning();

			// Unlike AddDocument, this neither saves nor raises project events.
			AddDocumentToModel(document);
			modelTransaction.MarkUnitAsAdded(document);
			modelTransaction.AddRollbackAction(() => RemoveDocument(document));
		}

		/// <summary docname='IFolder.RemoveDocument(INamedDocument)'>
		/// Added in version 3.0
		/// </summary>
		public void RemoveDocument(INamedDocument document)
		{
			this.documents.Remove((NamedDocument)document);
		}

		/// <summary docname='IFolder.RemoveDocument(INamedDocument)'>
		/// Added in version 3.0
		/// </summary>
		public void RemoveDocumentInTransaction(INamedDocument document)
		{
			var modelTransaction = modelTransactionService.Value.VerifyTransactionRunning();

			RemoveDocument(document);
			modelTransaction.MarkUnitAsRemoved(document);
			// Rollback uses AddDocumentToModel, so the restored document is appended at the end
			// and no events are raised.
			modelTransaction.AddRollbackAction(() => AddDocumentToModel(document));
		}

		/// <summary>
		/// Resolved once, on the first transactional call from any folder, and shared by all of
		/// them.
		/// </summary>
		private static readonly Lazy<IModelTransactionService> modelTransactionService = new Lazy<IModelTransactionService>(ServiceLocator.ObsoleteResolve<IModelTransactionService>);
		#endregion

		public virtual void Check(IProblems problems)
		{
			// Only subfolder names are checked, and each group of same-named folders yields one
			// error listing every folder in the group.
			foreach (var pair in this.folders.DuplicatesAsDictionary(f => f.Name))
			{
				problems.AddError(ProblemDescriptions.CE0081__DUPLICATE_FOLDER(pair.Key)).AtLocations(pair.Value.Select(f => new ProjectLocation(f)));
			}
		}
	}
}
