/*
 * Asks for credentials, given a user name, a repository URL and whether saving may be offered.
 */
namespace Zenranix.Modeler.VersionControl
{
    /// <summary>
    /// Gets user credentials
    /// </summary>
    public interface IVersionControlAuthenticationUI
    {
        VersionControlCredentials AskForCredentials(string userName, string repositoryUrl, bool canSaveCredentials);
    }
}
