/*
 * Contract that checks whether a named branch exists in a project directory and returns either the
 * answer or a version control error.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl
{
    [RegisterAll]
    public interface IGetBranchExistsNoFetchOperation : IVersionControlOperation
    {
        Result<bool, VersionControlError> Execute(string projectDirectory, string branchName);
    }
}
