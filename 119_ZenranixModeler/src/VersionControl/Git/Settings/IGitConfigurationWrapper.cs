/*
 * Reads a pair of credential strings from Git configuration, either globally or from a given
 * repository, and writes the global user name and email.
 */
using LibGit2Sharp;

namespace Zenranix.Modeler.VersionControl.Git.Settings
{
    internal interface IGitConfigurationWrapper
    {
        (string, string) ReadCredentials();
        (string, string) ReadCredentialsFromRepository(IRepository repository);
        void WriteGlobalUserInfo(string username, string email);
    }
}
