/*
 * Marks the project's conflict as resolved from its project file path, returning a plain Result.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.VersionControl.Operations;

[RegisterAll]
public interface IMarkProjectConflictAsResolvedOperation : IVersionControlOperation
{
    public new Result Execute(string projectFilePath);
}
