/*
 * Replaces one storage unit of a project with the unit of the same ID from another project file,
 * and carries over renames. LoadReplacement reads that unit and ApplyReplacement writes it into
 * the project file, normally followed by RefreshProject. DetectRenames compares the held old unit
 * with the reloaded one, and ApplyRenames hands the differences to the renamer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.VersionControl
{
    internal class UnitReplacer
    {
        private readonly IProject project;
        private readonly IStorageUnit oldUnit;
        private readonly IRenamer renamer;
        private readonly IMprRepository mprRepository; 
        private readonly IDatabaseManager databaseManager;

        public UnitReplacer(IProject project, IStorageUnit oldUnit, IRenamer renamer, IMprRepository mprRepository, IDatabaseManager databaseManager)
        {
            this.project = project;
            this.oldUnit = oldUnit;
            this.renamer = renamer;
            this.mprRepository = mprRepository;
            this.databaseManager = databaseManager;
        }
        
        public MprUnit LoadReplacement([NotNull] string replacementFilePath)
        {
            var mprUnit = mprRepository.LoadUnit(replacementFilePath, oldUnit.ID);
            if (mprUnit == null)
            {
                // A missing unit is raised as an error rather than returned as null.
                throw new InvalidOperationException("Unable to find unit " + oldUnit.ID + " in file " + replacementFilePath + ".");
            }
            return mprUnit;
        }
        
        public void ApplyReplacement(MprUnit newUnit, bool refresh = true)
        {
            mprRepository.UpdateUnitContents(project.FilePath, newUnit);
            if (refresh)
                RefreshProject();
        }

        public void RefreshProject()
        {
            var knownUnits = ProjectUtil.BuildUnitDictionary(project);
            // The old unit's ID is dropped from the known units passed to Load, so that unit does
            // not count as already known while the others do.
            knownUnits.Remove(oldUnit.ID);

            databaseManager.Do(project.FilePath, db => db.Load<Project>(null, knownUnits, true));
        }
        
        public IList<IdentifierRename> DetectRenames()
        {
            // This looks the ID up in the current project, so it sees the replacement only after
            // RefreshProject; oldUnit still refers to the earlier object.
            var newUnit = ProjectUtil.BuildUnitDictionary(project)[oldUnit.ID];

            var oldIdentifiables = GetIdentifiablesInUnit(oldUnit);
            var newIdentifiables = GetIdentifiablesInUnit(newUnit);

            // Builds the old identifier from the new object's Identifier with its name set back to
            // the old name.
            Func<IIdentifiable, string, Identifier> createOldIdentifier = (newObj, oldName) =>
            {
                var newIdentifier = newObj.Identifier;
                newIdentifier.Name = oldName;
                return newIdentifier;
            };

            // Objects are paired by ID, and only pairs with different names become renames. For
            // example, an object named A before and B after yields a rename from its identifier
            // named A to the one named B. Objects on only one side are dropped by the join.
            return oldIdentifiables
                .Join(newIdentifiables, oldObj => oldObj.ID, newObj => newObj.ID,(oldObj, newObj) => new
                {
                    oldObj,
                    newObj
                })
                .Where(pair => pair.oldObj.Name != pair.newObj.Name)
                .Select(pair => new IdentifierRename(createOldIdentifier(pair.newObj, pair.oldObj.Name), pair.newObj.Identifier))
                .ToList();
        }

        public void ApplyRenames(IList<IdentifierRename> renames, IProgressInfo info = null)
        {
            // renames cannot be undone, because the renames are only done on an isolated project
            renamer.RenameWithoutUndo(project, renames, () => { }, info, true, true);
        }

        private static IEnumerable<IIdentifiable> GetIdentifiablesInUnit(IStorageUnit unit)
        {
            var result = new List<IIdentifiable>();
            StorageUtil.ForEachStorageObjectDo(unit, (IIdentifiable obj) =>
            {
                // Nested storage units other than the root are not collected, so only objects of
                // this unit are compared.
                if ((obj is IStorageUnit) && !ReferenceEquals(obj, unit))
                    return false;
                result.Add(obj);
                return true;
            }, false);
            return result;
        }
    }
}
