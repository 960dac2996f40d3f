/*
 * Unlocks a project directory's working copy, returning a plain Result.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.VersionControl.Operations;

[RegisterAll]
public interface IUnlockWorkingCopyOperation : IVersionControlOperation
{
    public new Result Execute(string projectDirectory);
}
