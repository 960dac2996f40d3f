/*
 * Detects which model documents changed between two points in time by comparing per-unit content
 * hashes of the project. TakeSnapshot stores a baseline. CalculateChanges compares a fresh
 * retrieval against it and fills the changed and deleted document sets and a flag for changed
 * modules. CanUpdateRunningProject and IsProjectJarUpToDate then judge those results, so they only
 * reflect the last CalculateChanges call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Operations;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Deployment.Local.Optimizations
{
    [Service]
    internal class ModelSnapshot : ISnapshot
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        // Maps units to the hashes of their contents - also includes the id of the containing modeler document.
        // Moving documents is treated as a deletion together with creation so that the changes in the containing
        // documents are also registered. For example if a document gets moved out of a module then the file
        // for the module document also needs to be updated.
        private IDictionary<Guid, (IStorageUnit Unit, string Hash)> previousUnitHashes;

        /// <summary>
        /// Set when any module unit's hash changed; it blocks updating the running project
        /// regardless of document types.
        /// </summary>
        private bool modulesWereChanged;
        /// <summary>
        /// Changed or newly added documents, with their type for per-type decisions.
        /// </summary>
        private readonly ISet<(Guid Id, IDocumentType DocumentType)> changes = new HashSet<(Guid Id, IDocumentType DocumentType)>();
        private readonly ISet<(Guid Id, IDocumentType DocumentType)> deletes = new HashSet<(Guid Id, IDocumentType DocumentType)>();
        private readonly IUnitHashRetriever unitHashRetriever;
        private readonly IDocumentTypeRegistry typeRegistry;

        public ModelSnapshot(IUnitHashRetriever unitHashRetriever, IDocumentTypeRegistry typeRegistry)
        {
            this.unitHashRetriever = unitHashRetriever;
            this.typeRegistry = typeRegistry;
        }

        public IEnumerable<Guid> ChangedDocumentsIDs => this.changes.Select(x => x.Id);

        public IEnumerable<Guid> DeletedDocumentsIDs => this.deletes.Select(x => x.Id);
    
        /// <summary>
        /// Returns false when the hashes could not be retrieved, leaving no baseline.
        /// </summary>
        public bool TakeSnapshot(IProject project, IProgressInfo info = null)
        {
            this.previousUnitHashes = RetrieveDocSnapshot(project);
            return previousUnitHashes != null;
        }

        public void Reset()
        {
            this.previousUnitHashes = null;
            this.changes.Clear();
            this.deletes.Clear();
            this.modulesWereChanged = false;
        }

        public bool CalculateChanges(IProject project, IProgressInfo info = null)
        {
            // Results are cleared first, so a failed calculation never leaves results from an
            // earlier run.
            this.changes.Clear();
            this.deletes.Clear();
            this.modulesWereChanged = false;

            if (previousUnitHashes == null)
            {
                logger.Debug("Cannot calculate changes, because previousUnitHashes is not set");
                return false;
            }

            var currentUnitHashes = this.RetrieveDocSnapshot(project);
            if (currentUnitHashes == null)
            {
                return false;
            }

            foreach (var kvp in currentUnitHashes)
            {
                // A unit absent from the baseline yields the default tuple with a null hash, so
                // new units count as changed.
                var previousUnitHash = this.previousUnitHashes.GetOrDefault(kvp.Key).Hash;
                if (kvp.Value.Hash != previousUnitHash)
                {
                    var unit = kvp.Value.Unit;
                    // Only documents and modules are recorded; other changed units are ignored
                    // here.
                    var doc = unit as IDocument;
                    if (doc != null)
                    {
                        this.changes.Add((doc.ID, this.typeRegistry.Get(doc)));
                    }
                    else if (unit is IModule)
                    {
                        this.modulesWereChanged = true;
                    }
                }
            }

            // Only documents can be reported as deleted; a removed module neither appears here nor
            // sets the flag.
            foreach (var kvp in previousUnitHashes)
            {
                if (!currentUnitHashes.ContainsKey(kvp.Key) && kvp.Value.Unit is IDocument doc)
                {
                    deletes.Add((doc.ID, this.typeRegistry.Get(doc)));
                }
            }
            return true;
        }

        public bool CanUpdateRunningProject(IProject project)
        {
            if (this.modulesWereChanged)
            {
                logger.Debug("Cannot update running project, because some of its modules were modified.");
                return false;
            }

            // Each document type present in changes or deletions is asked whether it allows the
            // update, given its changed ids and whether any of its documents were deleted; a
            // single refusal blocks the update.
            var changesByType = this.changes.ToMultiDictionary(x => x.DocumentType, x => x.Id);
            var deletesByType = this.deletes.ToMultiDictionary(x => x.DocumentType, x => x.Id);

            var problematicTypes = changesByType
                .Keys
                .Union(deletesByType.Keys)
                .Where(type =>
                {
                    var changedTypeIds = changesByType[type];
                    var someDocumentsDeleted = deletesByType.ContainsKey(type);
                    return !type.AllowUpdatingRunningProject(project, changedTypeIds, someDocumentsDeleted);
                })
                .ToArray();

            if (problematicTypes.Any())
            {
                logger.Debug($"Cannot update running project due to changes of the following documents: " +
                             $"{problematicTypes.Select(t => t.Name.OriginalValue).CommasAnd()}");
                return false;
            }
            return true;
        }

        public bool IsProjectJarUpToDate(Core.IProject project)
        {
            // The jar counts as outdated when the project settings document or any module's
            // settings document changed.
            return !ChangedDocumentsIDs.Contains(project.Settings.ID) && !HaveModuleSettingsChanged(project);
        }

        private bool HaveModuleSettingsChanged(Core.IProject project)
        {
            return project.GetModules().Any(m => ChangedDocumentsIDs.Contains(m.ModuleSettings.GetID()));
        }

        [CanBeNull]
        private IDictionary<Guid, (IStorageUnit Unit, string Hash)> RetrieveDocSnapshot(IProject project)
        {
            try
            {
                var allUnits = ProjectUtil.BuildUnitDictionary(project);
                var unitsWithHash = unitHashRetriever.RetrieveUnitHashes(project.FilePath);

                // Each hash is combined with the containing document's id as "hash;id", so moving
                // a unit to another document changes its value even if its content does not. A
                // hash whose id is missing from the unit dictionary throws and, like any failure
                // here, yields null.
                return unitsWithHash.ToDictionary(x => x.Key, x =>
                {
                    var unit = allUnits[x.Key];
                    var documentId = unit.StorageContainer.ID;
                    (IStorageUnit Unit, string Hash) unitWithHash = (unit, $"{x.Value};{documentId}");

                    return unitWithHash;
                });
            }
            catch (Exception e)
            {
                LoggerUtil.ErrorException(logger, "An error occurred while trying to retrieve the unit hashes.", e);
                return null;
            }
        }
    }
}
