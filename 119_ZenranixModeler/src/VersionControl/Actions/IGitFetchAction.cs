/*
 * Fetches into an open LibGit2Sharp repository. It yields either a GitFetchActionResult or a
 * VersionControlError, so callers check which side the Result holds.
 */
using LibGit2Sharp;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.Logging;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.VersionControl.Branches;
using static Zenranix.Modeler.Utility.Result;

namespace Zenranix.Modeler.VersionControl.Actions
{
    internal interface IGitFetchAction
    {
        Result<GitFetchActionResult, VersionControlError> Execute(Repository repo);
    }
}
