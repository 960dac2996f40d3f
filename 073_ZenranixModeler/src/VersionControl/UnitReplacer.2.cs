/*
 * Swaps one unit of a project file for the unit with the same ID taken from another file. Callers
 * load the replacement with LoadReplacement and write it with ApplyReplacement, which reloads the
 * project without the old unit. DetectRenames then compares names between the old unit object and
 * the reloaded unit, and ApplyRenames passes those renames to a Renamer.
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
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.VersionControl
{
    /// <summary>
    /// Replaces a file in a project with a different one.
    /// </summary>
    internal class UnitReplacer
    {
        private readonly IProject project;
        private readonly IStorageUnit oldUnit;
        private readonly IUpdater updater;

        public UnitReplacer(IProject project, IStorageUnit oldUnit, IUpdater updater = null)
        {
            this.project = project;
            this.oldUnit = oldUnit;
            this.updater = updater;
        }

        /// <summary>
        /// Loads a file from disk for replacing the file.
        /// </summary>
        public MprUnit LoadReplacement([NotNull] string replacementFilePath)
        {
            // The unit is looked up by the old unit's ID; a null result means the file has no such
            // unit and is turned into an InvalidOperationException.
            MprUnit newUnit = MprLoader.LoadUnit(replacementFilePath, oldUnit.ID);
            if (newUnit == null)
                throw new InvalidOperationException("Unable to find unit " + oldUnit.ID + " in file " + replacementFilePath + ".");
            return newUnit;
        }

        /// <summary>
        /// Replaces the unit in the file with a new one.
        /// </summary>
        public void ApplyReplacement(MprUnit newUnit)
        {
            MprLoader.UpdateUnitContents(project.FilePath, newUnit);
            RefreshProject();
        }

        private void RefreshProject()
        {
            var knownUnits = ProjectUtil.BuildUnitDictionary(project);
            // The replaced unit is left out of the known units handed to Load, while every other
            // unit of the project is passed in.
            knownUnits.Remove(oldUnit.ID);
            Database.Do(project.FilePath, false, db => db.Load<Project>((IProgressInfo)null, knownUnits, true));
        }

        public IList<IdentifierRename> DetectRenames()
        {
            // Throws KeyNotFoundException if the reloaded project has no unit with this ID.
            var updatedUnit = ProjectUtil.BuildUnitDictionary(project)[oldUnit.ID];
            var oldObjects = GetIdentifiablesInUnit(oldUnit);
            var newObjects = GetIdentifiablesInUnit(updatedUnit);
            // Builds the old identifier from the new object's Identifier, with only its Name set
            // back to the old name.
            Func<IIdentifiable, string, Identifier> createOldIdentifier = (newObj, oldName) =>
            {
                var identifier = newObj.Identifier;
                identifier.Name = oldName;
                return identifier;
            };
            // Pairs objects by ID across the two units and drops objects found on only one side.
            // Only pairs with differing names become renames: for example, an ID named A before
            // and B after yields a rename from A to B.
            return oldObjects.Join(newObjects, oldObj => oldObj.ID, newObj => newObj.ID, (oldObj, newObj) => new { oldObj, newObj })
                .Where(a => a.oldObj.Name != a.newObj.Name)
                .Select(a => new IdentifierRename(createOldIdentifier(a.newObj, a.oldObj.Name), a.newObj.Identifier))
                .ToList();
        }

        private static IEnumerable<IIdentifiable> GetIdentifiablesInUnit(IStorageUnit unit)
        {
            var result = new List<IIdentifiable>();
            StorageUtil.ForEachStorageObjectDo<IIdentifiable>(unit, obj =>
            {
                // Other storage units met during the walk get false and are not added; the unit
                // itself is added.
                if (obj is IStorageUnit && obj != unit)
                    return false;
                result.Add(obj);
                return true;
            }, false);
            return result;
        }

        public void ApplyRenames(IList<IdentifierRename> renames, IProgressInfo info = null)
        {
            var renamer = new Renamer(project, updater);
            //This action has no undo steps
            renamer.RenameWithoutUndo(renames, () => { }, info, true);
        }
    }
}
