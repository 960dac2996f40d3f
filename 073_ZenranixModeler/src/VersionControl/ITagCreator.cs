/*
 * Declares creating a named tag with a description on a given commit of a branch in a remote
 * repository, and returns a version control error if this fails.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl;

public interface ITagCreator
{
    Result<Nothing, VersionControlError> Create(IRemoteRepository remoteRepository, ILocalGitBranch branch, ICommitInfo commit, string tagName, string description, string projectDirectory);
}
