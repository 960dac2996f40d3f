/*
 * Simple holder for a Git username and email, both freely settable.
 */
namespace Zenranix.Modeler.VersionControl.Git.Settings
{
    public class GitPrivateVersionControlSettings
    {
        public string Username { get; set; }

        public string Email { get; set; }
    }
}
