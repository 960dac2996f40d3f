/*
 * Produces the branch, version and description for a cloud deployment. In interactive mode it
 * takes them from a dialog. Otherwise it works them out from the version-control data of the
 * project file. The interactive result is the dialog object itself. The non-interactive result is
 * a plain settings object with a fixed description.
 */
using System;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core;
using Zenranix.Common;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.CloudConnector;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;

namespace Zenranix.Modeler.Deployment.Cloud
{
	[Service]
	internal class DeployToCloudSettingsProvider : IDeployToCloudSettingsProvider
	{
		private readonly IVersionedMdaControlFactory versionedMdaControlFactory;
		private readonly IVersionedMdaDataRetriever versionedMdaDataRetriever;
		private readonly ILocalCheckoutFactory localCheckoutFactory;

		public DeployToCloudSettingsProvider( IVersionedMdaControlFactory versionedMdaControlFactory,
			IVersionedMdaDataRetriever versionedMdaDataRetriever,
			ILocalCheckoutFactory localCheckoutFactory )
		{
			this.versionedMdaControlFactory = versionedMdaControlFactory;
			this.versionedMdaDataRetriever = versionedMdaDataRetriever;
			this.localCheckoutFactory = localCheckoutFactory;
		}

		public Option<IDeployToCloudSettings> GetSettings( IProject project, IApp app, bool interactive, Func<ICommitInfo, bool> checkCommit )
		{
			// Interactive mode ignores nothing, but non-interactive mode uses only the project and
			// ignores app and checkCommit.
			if ( !interactive )
			{
				return GetSettingsNonInteractive( project );
			}
			else
			{
				return GetSettingsInteractive( project, app, checkCommit );
			}
		}

		private Option<IDeployToCloudSettings> GetSettingsInteractive( IProject project, IApp app, Func<ICommitInfo, bool> checkCommit )
		{
			var deployToCloudForm = new DeployToCloudForm( versionedMdaControlFactory, project, app, checkCommit );

			// If the user cancels, or the dialog fails to initialise, the result is None.
			if ( !deployToCloudForm.ShowDialog() )
			{
				return Option.None;
			}

			// The form itself is returned, because it implements the settings interface over its
			// control's values.
			return Option.Some<IDeployToCloudSettings>( deployToCloudForm );
		}

		private Option<IDeployToCloudSettings> GetSettingsNonInteractive( IProject project )
		{
			// If the deploy information cannot be retrieved, the result is None.
			var deployInformationResult = versionedMdaDataRetriever.RetrieveDeployInformation( project.FilePath, project.ProjectDir );
			if ( deployInformationResult.Failed )
			{
				return Option.None;
			}

			var versionedMdaData = deployInformationResult.Value;
			var repositoryData = localCheckoutFactory.TryCreate( project.FilePath );
			// The branch is the second item of the local checkout data.
			var branch = repositoryData.Value.Item2;
			// Gives null when no version is recorded yet for this branch.
			var latestVersion = versionedMdaData.LatestVersions.GetOrDefault( branch );
			MdaVersion newVersion;
			if ( latestVersion != null )
			{
				// Keeps major, minor and build from the branch's latest version and sets the
				// revision to the latest revision. For example, latest 2.3.1 with latest revision
				// 57 gives 2.3.1.57.
				newVersion = new MdaVersion( latestVersion.Major, latestVersion.Minor, latestVersion.Build, versionedMdaData.LatestRevision );
			}
			else
			{
				// A branch with no previous version starts at 1.0.0 plus the latest revision.
				newVersion = new MdaVersion( 1, 0, 0, versionedMdaData.LatestRevision );
			}

			return new DeployToCloudSettings
			{
				Branch = branch,
				NewVersion = newVersion,
				Description = "Automatically generated deployment package for Free App deployment."
			};
		}

		/// <summary>
		/// A mutable holder used only for the non-interactive result.
		/// </summary>
		private class DeployToCloudSettings : IDeployToCloudSettings
		{
			public ILocalGitBranch Branch { get; set; }
			public MdaVersion NewVersion { get; set; }
			public string Description { get; set; }
		}
	}
}
