/*
 * Writes the base version of a versioned file to a destination path, returning a plain Result.
 */
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl.Operations;

[RegisterAll]
public interface IWriteBaseFileOperation : IVersionControlOperation
{
    public new Result Execute(string versionedFilePath, string destinationPath);
}
