/*
 * Saves, deletes, replaces and reverts a project's storage units, routing each database access
 * through the database manager for the project's file path. Documents that the merging documents
 * manager reports as merging are diverted: saving commits their pending merge changes and
 * reverting discards them, with no database access. Delete and replace first stop merge tracking
 * for the units under the affected root, so that merge state is dropped before the database
 * changes. When the caller passes no progress info, the work runs inside the progress dialog;
 * otherwise it reports through the given info.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.Status;
using System;

namespace Zenranix.Modeler.Operations
{
    [Service]
    public class StorageUI : IStorageUI
    {
        private readonly IDatabaseManager databaseManager;

        private readonly Core.IProjectManager projectManager;

        private readonly IMergingDocumentsManager mergingDocumentsManager;

        private readonly Core.Gui.IProgressDialog progressDialog;

        private readonly ILogger logger;

        public StorageUI(
            IDatabaseManager databaseManager,
            Core.IProjectManager projectManager,
            IMergingDocumentsManager mergingDocumentsManager,
            Core.Gui.IProgressDialog progressDialog,
            ILogManager logManager)
        {
            this.databaseManager = databaseManager;
            this.projectManager = projectManager;
            this.mergingDocumentsManager = mergingDocumentsManager;
            this.progressDialog = progressDialog;
            this.logger = logManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// With no progress info, the save runs through progressDialog.Do, which hands its own
        /// progress info to DoSaveUnit.
        /// </summary>
        public void SaveUnit(IProject project, IStorageUnit unit, IProgressInfo info = null, bool raiseEvents = true)
        {
            logger.Debug($"Start saving unit with ID {unit.ID}");
            if (info == null)
            {
                progressDialog.Do(false, false, (IProgressInfo progressInfo) => DoSaveUnit(unit, project, progressInfo, raiseEvents));
            }
            else
            {
                DoSaveUnit(unit, project, info, raiseEvents);
            }
            logger.Debug($"Finish saving unit with ID {unit.ID}");
        }

        private void DoSaveUnit(IStorageUnit unit, IProject project, [CanBeNull] IProgressInfo info, bool raiseEvents)
        {
            if (info != null)
            {
                info.ReportMessage(Localizations.I18n("Saving {0}...", unit.TypeAndName()));
            }

            logger.Debug("Checking whether document is merging");
            // Merging documents are committed through the merging manager and return early, so
            // neither the database write nor the change events happen for them.
            if (this.mergingDocumentsManager.IsDocumentMerging(unit.ID))
            {
                this.mergingDocumentsManager.CommitChanges(unit.ID);
                return;
            }
            logger.Debug("Finished checking whether document is merging");

            logger.Debug("Writing the document to the database");
            // UnitExists is checked before Save, because after saving the unit would always exist.
            // The result records whether this save created the unit.
            bool created = databaseManager.Do(project.FilePath, db =>
            {
                bool newUnit = !db.UnitExists(unit);
                db.Save(unit);
                return newUnit;
            }
            );
            logger.Debug("Finished writing the document to the database");

            if (raiseEvents)
            {
                logger.Debug("Refreshing status information");
                // A newly created unit raises the project file change with the progress info,
                // while an updated one passes the unit itself.
                if (created)
                {
                    projectManager.RaiseProjectFileChanged(info);
                }
                else
                {
                    projectManager.RaiseProjectFileChanged(unit);
                }
                logger.Debug("Finished refreshing status information");
            }
        }

        /// <summary>
        /// Merge tracking stops for each unit that GetAllStorageObjects yields from the root,
        /// before anything is deleted.
        /// </summary>
        public void DeleteUnit(IProject project, IStorageUnit root, IProgressInfo info = null)
        {
            foreach (IStorageUnit unit in root.GetAllStorageObjects<IStorageUnit>())
            {
                this.mergingDocumentsManager.StopTrackingDocument(unit.ID);
            }

            var message = Localizations.I18n("Deleting {0}...", root.TypeAndName());
            if (info == null)
            {
                // Same progress choice as SaveUnit, but here the dialog takes the message directly
                // and the delete runs inside it.
                progressDialog.Do(message, () => databaseManager.Do(project.FilePath, db => db.Delete(root)));
            }
            else
            {
                info.ReportMessage(message);
                databaseManager.Do(project.FilePath, db => db.Delete(root));
            }
        }

        /// <summary>
        /// Delete and save share one databaseManager.Do call, with the old unit removed before the
        /// new one is saved. No merge check on the new unit and no change events happen here.
        /// </summary>
        public void ReplaceUnit(IProject project, IStorageUnit oldUnit, IStorageUnit newUnit, IProgressInfo info = null)
        {
            foreach (IStorageUnit unit in oldUnit.GetAllStorageObjects<IStorageUnit>())
            {
                this.mergingDocumentsManager.StopTrackingDocument(unit.ID);
            }

            databaseManager.Do(project.FilePath, db =>
            {
                db.Delete(oldUnit);
                db.Save(newUnit, null, info);
            }
            );
        }

        public void DiscardChanges(IDocument document)
        {
            if (this.mergingDocumentsManager.IsDocumentMerging(document.ID))
            {
                this.mergingDocumentsManager.DiscardChanges(document.ID);
                return;
            }

            IModule module = document.GetModule();
            // Documents in a module whose Type is anything but the enum's default value are left
            // unchanged. Documents with no module, or in a default-type module, go on to be
            // reverted from disk.
            if (module != null && module.Type != default(Projects.ModuleType))
            {
                return;
            }

            string projectPath = document.GetProject().FilePath;
            var diskVersion = databaseManager.Do(projectPath, db => db.LoadOneUnit(document.ID, document.StorageContainer));
            // A missing disk copy is treated as an error rather than a silent no-op.
            if (diskVersion == null)
            {
                throw new InvalidOperationException($"Reverting the document of type {document.GetType()} with Guid {document.ID} failed, because there was no disk version with that Guid.");
            }

            // Copies the disk version's state onto the existing document object inside
            // UndoManager.JustDo. The document instance itself is not replaced, so existing
            // references to it stay the same object.
            UndoManager.JustDo(document, () => Replicator.CopyTo<IStorageUnit>(diskVersion, document));
        }
    }
}
