/*
 * Holds a repository's full name and URL, plus the tag name and URL of a release when
 * HasReleaseUrl is true. All values come from the constructor.
 */
namespace Zenranix.Modeler.WindowsShell
{
    public class GitHubInfo
    {
        public GitHubInfo(string repositoryFullName, string repositoryUrl, bool hasReleaseUrl, string releaseTagName, string releaseUrl)
        {
            RepositoryFullName = repositoryFullName;
            RepositoryUrl = repositoryUrl;
            HasReleaseUrl = hasReleaseUrl;
            ReleaseTagName = releaseTagName;
            ReleaseUrl = releaseUrl;
        }

        /// <summary>
        /// This is the only property with a public setter, so the full name can be replaced after
        /// construction while the other values stay fixed.
        /// </summary>
        public string RepositoryFullName { get; set; }
        public string RepositoryUrl { get; private set; }
        public bool HasReleaseUrl { get; private set; }
        public string ReleaseTagName { get; private set; }
        public string ReleaseUrl { get; private set; }
    }
}
