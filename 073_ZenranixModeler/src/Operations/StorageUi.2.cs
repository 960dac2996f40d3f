/*
 * Saves, deletes, replaces and reverts storage units in the project's database file. Invariants
 * over the whole project are checked first. A save is blocked only by violations belonging to the
 * saved unit, while a replace is blocked by any violation. Documents being merged are handled by
 * the merging manager instead of the database: saving commits the merge, and discarding reverts
 * it. Deleting or replacing a unit stops merge tracking for every unit it contains. After a
 * database save, the version-control status cache is refreshed when one exists.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Operations;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.Status;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Operations
{
	[Service]
	public class StorageUI : IStorageUI
	{
		private readonly IInvariantChecker invariantChecker;
		private readonly IStatusCacheManager statusCacheManager;
		private readonly IMergingDocumentsManager mergingDocumentsManager;
		private readonly ILogger logger;

		public StorageUI(IInvariantChecker invariantChecker, IStatusCacheManager statusCacheManager, IMergingDocumentsManager mergingDocumentsManager, ILogManager logManager)
		{
			this.invariantChecker = invariantChecker;
			this.statusCacheManager = statusCacheManager;
			this.mergingDocumentsManager = mergingDocumentsManager;
			logger = logManager.GetCurrentClassLogger();
		}

		public void SaveUnit(IStorageUnit unit, IProject project, IProgressInfo info = null)
		{
			LoggerUtil.Debug(logger, $"Start saving unit with ID {unit.ID}");
			// Without caller progress info, a ProgressUtil scope supplies one; otherwise the
			// caller's progress is reused.
			if (info == null)
			{
				ProgressUtil.Do(false, false, progressInfo => DoSaveUnit(unit, project, progressInfo));
			}
			else
			{
				DoSaveUnit(unit, project, info);
			}
			LoggerUtil.Debug(logger, $"Finish saving unit with ID {unit.ID}");
		}

		private void DoSaveUnit(IStorageUnit unit, IProject project, IProgressInfo info)
		{
			info?.ReportMessage("Saving " + Description.TypeAndName(unit) + "...");

			LoggerUtil.Debug(logger, $"Checking invariants");
			// Objects that are not document objects yield null here, so they never match the unit
			// and never block this save.
			IList<InvariantViolation> invalidObjects = CheckInvariants(project).Where(v => (v.Object as IDocumentObject)?.GetDocument() == unit).ToList();
			if (invalidObjects.Any())
			{
				throw new InvariantViolationException($"The document could not be saved because it contains one or more invalid objects.", invalidObjects);
			}
			LoggerUtil.Debug(logger, $"Finished checking invariants");

			LoggerUtil.Debug(logger, $"Checking whether document is merging");
			// A merging document is committed by the merging manager; no database write or status
			// refresh happens for it.
			if (mergingDocumentsManager.IsDocumentMerging(unit.ID))
			{
				mergingDocumentsManager.CommitChanges(unit.ID);
			}
			else
			{
				LoggerUtil.Debug(logger, $"Finished checking whether document is merging");

				// isNew starts as true and is passed by ref to Save, and its value afterwards
				// chooses a full status refresh or a refresh of this unit only.
				var isNew = true;

				LoggerUtil.Debug(logger, $"Writing the document to the database");
				Database.Do(project.FilePath, true, db => db.Save(unit, null, ref isNew));
				LoggerUtil.Debug(logger, $"Finished writing the document to the database");

				LoggerUtil.Debug(logger, $"Refreshing status information");
				// With no status cache loaded, the refresh is skipped entirely.
				if (statusCacheManager.Cache != (RevStatusCache)null)
				{
					if (isNew)
					{
						statusCacheManager.RefreshAll(info);
					}
					else
					{
						statusCacheManager.RefreshUnit(unit);
					}
				}
				LoggerUtil.Debug(logger, $"Finished refreshing status information");
			}
		}

		public void DeleteUnit(IProject project, IStorageUnit root)
		{
			// Stop tracking all contained documents
			foreach (IStorageUnit unit in StorageUtil.All<IStorageUnit>(root, false))
			{
				// Tracking stops for each contained unit before the database delete runs.
				mergingDocumentsManager.StopTrackingDocument(unit.ID);
			}

			ProgressUtil.Do("Deleting " + Description.TypeAndName(root) + "...", () => Database.Do(project.FilePath, true, db => db.Delete(root)));
		}

		public void ReplaceUnit(IStorageUnit oldUnit, IStorageUnit newUnit, IProject project, IProgressInfo info)
		{
			// Unlike SaveUnit, any violation anywhere in the project blocks the replace.
			IList<InvariantViolation> invalidObjects = CheckInvariants(project);
			if (invalidObjects.Any())
			{
				throw new InvariantViolationException($"The unit could not be replaced because its replacement contains one or more invalid objects.", invalidObjects);
			}

			// Stop tracking all contained documents
			foreach (IStorageUnit unit in StorageUtil.All<IStorageUnit>(oldUnit, false))
			{
				mergingDocumentsManager.StopTrackingDocument(unit.ID);
			}

			// The delete of the old unit and the save of its replacement run inside a single
			// Database.Do call.
			Database.Do(project.FilePath, true, db =>
			{
				db.Delete(oldUnit);
				db.Save(newUnit, info);
			});
		}

		private IList<InvariantViolation> CheckInvariants(IProject project)
		{
			return invariantChecker.CheckInvariants(project).ToList();
		}

		public void DiscardChanges(IDocument document)
		{
			if (mergingDocumentsManager.IsDocumentMerging(document.ID))
			{
				mergingDocumentsManager.DiscardChanges(document.ID);
			}
			else
			{
				IModule module = document.GetModule();
				// Documents in a read-only module are left unchanged, and no error is raised.
				if (module == null || module.IsEditable)
				{
					string producerPath = document.GetProject().FilePath;
					// The stored copy is loaded by the document's ID into the document's own
					// storage container.
					IStorageUnit diskVersion = Database
						.Do(producerPath, false, db => new UnitLoader(db, true).LoadOneUnit(document.ID, document.StorageContainer));
					if (diskVersion == null)
					{
						throw new InvalidOperationException($"Reverting the document of type {document.GetType()} with Guid {document.ID} failed, because there was no disk version with that Guid.");
					}

					// The disk copy's contents are copied onto the open document instance through
					// the undo manager.
					UndoManager.JustDo(document, () => Replicator.CopyTo<IStorageUnit>(diskVersion, document));
				}
			}
		}
	}
}
