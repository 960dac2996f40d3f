/*
 * Holds the temporary Git URL read from the repository service's JSON response.
 */
namespace Zenranix.Modeler.VersionControl.TeamServer
{
    internal class TemporaryGitUrlResponse
    {
        public string TemporaryUrl { get; set; }
    }
}
