/*
 * Yields an IGitCommandLineClient or a GitCommandLineClientError, either through TryCreate or by
 * validating a given executable path; it also locates Git and exposes a download link.
 */
using GitCommandLineClientResult = Zenranix.Modeler.Utility.Result<Zenranix.Modeler.VersionControl.Git.IGitCommandLineClient, Zenranix.Modeler.VersionControl.Git.GitCommandLineClientError>;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.VersionControl.Git;

public interface IGitCommandLineClientFactory
{
    GitCommandLineClientResult TryCreate();

    Zenranix.Modeler.Utility.Result<IGitCommandLineClient, GitCommandLineClientError> ValidateClient(string gitExecutableLocation);

    string FindGitLocation();

    string DownloadLink { get; }
}
