/*
 * Declares operations to move or restore a project's storage-unit files on disk.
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
