/*
 * Declares moving a storage unit's files on disk and restoring a unit's files by its Guid within a
 * project.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using System;

namespace Zenranix.Modeler.VersionControl.Files
{
    public interface IFileSystemRestorer
    {
        void MoveUnitFileSystem(IProject project, IStorageUnit oldUnit);
        void RestoreUnitFileSystem(IProject project, Guid unitID);
    }
}
