/*
 * Updates the temporary remote git configuration for a working directory, or for a given Sprintr
 * project. It also refreshes Sprintr git credentials by project id and resolves temporary URIs.
 */
using Zenranix.Modeler.Sprintr.Api;

namespace Zenranix.Modeler.VersionControl;

public interface IGitRemoteResolver
{
    void UpdateTemporaryRemoteGitConfiguration(string workingDirectory);
    void UpdateTemporaryRemoteGitConfigurationForSprintrProject(string workingDirectory, ISprintrProject sprintrProject);
    void FetchAndUpdateSprintrGitCredentialsForSprintrProject(string sprintrProjectId);
    string ResolveIfTemporaryUri(string remoteUri);
}
