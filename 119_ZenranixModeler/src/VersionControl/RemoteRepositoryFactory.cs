/*
 * Creates a remote repository object for Git or Svn from a project or from a URL and a version
 * control system. The project overload uses the project's own system only when the object is a
 * Sprintr.SprintrProject and falls back to Svn otherwise. It then delegates to the URL overload.
 */
using System;
using Zenranix.Common.Util;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl;

[Service]
internal class RemoteRepositoryFactory : IRemoteRepositoryFactory
{
	private readonly IGitVersionControlSystem gitVersionControlSystem;

	public RemoteRepositoryFactory(IGitVersionControlSystem gitVersionControlSystem)
	{
		this.gitVersionControlSystem = gitVersionControlSystem;
	}

	public IRemoteRepository Create(ISprintrProject sprintrProject)
	{
		Sprintr.SprintrProject sprintrProject2 = sprintrProject as Sprintr.SprintrProject;
		// Any other implementation of the interface is treated as Svn.
		VersionControlSystem versionControlSystem = ((sprintrProject2 != null) ? sprintrProject2.VersionControlSystem : VersionControlSystem.Svn);
		return Create(sprintrProject.TeamServerLocation, versionControlSystem);
	}

	public IRemoteRepository Create(string repositoryUrl, VersionControlSystem versionControlSystem)
	{
		switch (versionControlSystem)
		{
		case VersionControlSystem.Git:
			return new GitRepository(gitVersionControlSystem, new Uri(repositoryUrl));
		case VersionControlSystem.Svn:
			// Svn URLs get a trailing slash, so "repo/app" becomes "repo/app/". A URL that already
			// ends in a slash is left alone.
			repositoryUrl = StringUtil.EnsureEndsWith(repositoryUrl, "/");
			return new SvnRepository(new Uri(repositoryUrl));
		// Any other system value throws. The Uri constructor above also throws for an invalid URL.
		default:
			throw new ArgumentException("Unable to create repository url. Url: " + repositoryUrl);
		}
	}
}
