/*
 * Upgrades the working copy for a project file and returns an UpgradeWorkingCopyResult directly,
 * without a Result wrapper.
 */
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.VersionControl.Operations;

[RegisterAll]
public interface IUpgradeWorkingCopyOperation : IVersionControlOperation
{
    UpgradeWorkingCopyResult Execute(string projectFilePath);
}
