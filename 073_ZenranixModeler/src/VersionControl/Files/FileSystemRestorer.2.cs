/*
 * Brings the file system in line with a project after a unit has moved or been restored, by
 * delegating to the injected file system updater. Both methods rebuild the project's unit
 * dictionary on every call and look up the unit's current state by its ID.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.VersionControl.Files
{
    [Service]
    class FileSystemRestorer : IFileSystemRestorer
    {
        private readonly IFileSystemUpdater fileSystemUpdater;

        public FileSystemRestorer(IFileSystemUpdater fileSystemUpdater)
        {
            this.fileSystemUpdater = fileSystemUpdater;
        }

        /// <summary>
        /// Pairs the unit object passed in with the one the project now holds under the same ID.
        /// Both modules and names go to UpdateForMove. If either object is not an INamedObject,
        /// nothing is updated.
        /// </summary>
        public void MoveUnitFileSystem(IProject project, Storage.IStorageUnit oldUnit)
        {
            var units = project.BuildUnitDictionary();
            var newUnit = units[oldUnit.ID];
            var oldNamedUnit = oldUnit as INamedObject;
            var newNamedUnit = newUnit as INamedObject;
            if (oldNamedUnit == null || newNamedUnit == null)
            {
                return;
            }

            fileSystemUpdater.UpdateForMove(oldUnit, ActionMode.CheckAndDo, oldUnit.GetModule(), oldNamedUnit.Name, newUnit.GetModule(), newNamedUnit.Name);
        }

        /// <summary>
        /// The unit as it now exists in the project is handed to UpdateForRestore.
        /// </summary>
        public void RestoreUnitFileSystem(IProject project, Guid unitID)
        {
            var units = project.BuildUnitDictionary();
            var restoredUnit = units[unitID];
            fileSystemUpdater.UpdateForRestore(restoredUnit);
        }
    }
}
