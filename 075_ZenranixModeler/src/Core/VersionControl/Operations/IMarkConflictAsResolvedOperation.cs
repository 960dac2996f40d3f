/*
 * Marks one file's conflict as resolved, given the project path and a relative file path.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.VersionControl.Operations;

[RegisterAll]
public interface IMarkConflictAsResolvedOperation : IVersionControlOperation
{
    public new Result Execute(string projectPath, string relativeFilePath);
}
