/*
 * Reads MprConflictInfo for a project file path; withUpdatingFiles defaults to false when omitted.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.Core.VersionControl.Operations;

[RegisterAll]
public interface IGetMprConflictInfoOperation : IVersionControlOperation
{
    public Result<MprConflictInfo> Execute(string projectFilePath, bool withUpdatingFiles = false);
}
