/*
 * Gets temporary git access info for a project id, optionally through silent sign-in token
 * retrieval.
 */
using Zenranix.Modeler.VersionControl;

namespace Zenranix.Modeler.RepositoryService;

public interface IGitRepositoryServiceConnector
{
    TemporaryGitAccessInfo GetTemporaryGitAccessInfo(string projectId, bool isSilentSignInTokenRetrieval = false);
}
