/*
 * Turns LibGit2Sharp exceptions and TeamServer repository exceptions into VersionControlError
 * values, each paired with a caller message; remoteUrl may be omitted for LibGit2Sharp exceptions.
 */
using LibGit2Sharp;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.TeamServer;

namespace Zenranix.Modeler.VersionControl.Git;

public interface IGitExceptionHandler
{
    VersionControlError HandleException([NotNull] LibGit2SharpException exception, string errorMessage, Option<string> remoteUrl = default);
    VersionControlError HandleTeamServerException([NotNull] TeamServerRepositoryServiceException exception, string errorMessage);
}
