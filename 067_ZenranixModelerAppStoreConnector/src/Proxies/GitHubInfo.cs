/*
 * Carries a repository's name and URL plus release tag and URL; only RepositoryFullName can change
 * after construction.
 */
namespace Zenranix.Modeler.AppStoreConnector.Proxies
{
	public class GitHubInfo
	{
		public GitHubInfo(string repositoryFullName, string repositoryUrl, bool hasReleaseUrl, string releaseTagName, string releaseUrl)
		{
			RepositoryFullName = repositoryFullName; 
			RepositoryUrl = repositoryUrl;
			// Taken as given and never derived from or checked against releaseUrl.
			HasReleaseUrl = hasReleaseUrl;
			ReleaseTagName = releaseTagName;
			ReleaseUrl = releaseUrl;
		}

		public string RepositoryFullName { get; set; }

		public string RepositoryUrl { get; private set; }

		public bool HasReleaseUrl { get; private set; }

		public string ReleaseTagName { get; private set; }

		public string ReleaseUrl { get; private set; }
	}
}
