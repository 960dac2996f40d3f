/*
 * Holds the Git author name and email used for commit identities.
 */
namespace Zenranix.Modeler.VersionControl
{
    public class GitPrivateVersionControlSettings
    {
        public string Username { get; set; }
        public string Email { get; set; }
    }
}
