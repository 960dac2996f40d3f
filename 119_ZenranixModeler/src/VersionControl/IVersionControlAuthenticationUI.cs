/*
 * Shows a credentials form for a user name and repository URL, and allows saving the credentials
 * by default.
 */
namespace Zenranix.Modeler.VersionControl
{
    internal interface IVersionControlAuthenticationUI
    {
        VersionControlCredentials ShowCredentialsForm(string userName, string repositoryUrl, bool canSaveCredentials = true);
    }
}
