/*
 * Holds the Git user name and email that a signature is built from.
 */
namespace Zenranix.Modeler.VersionControl.Git.Settings
{
    public class GitPrivateVersionControlSettings
    {
        public string Username { get; set; }

        public string Email { get; set; }
    }
}
