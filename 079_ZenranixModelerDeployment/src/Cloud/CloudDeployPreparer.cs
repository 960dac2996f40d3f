/*
 * Gets a project's version control ready before a cloud deployment. It first checks the deployment
 * prerequisites, then commits uncommitted changes or pushes outgoing commits. Sandbox apps take an
 * automatic path that commits and pushes without asking. Other apps take a path that asks the user
 * through dialogs. Both paths start with the same prerequisite check and send version-control
 * errors to the interactive error manager. They then return false, so the caller does not deploy.
 */
using System.ComponentModel;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Deployment.Cloud
{
	[Service]
	internal class CloudDeployPreparer : ICloudDeployPreparer
	{
		public const string COMMIT_CHANGES_QUESTION = "The app contains changes that have not been committed yet. Do you want to commit these changes before deploying to the cloud?";
		public const string AUTO_COMMIT_MESSAGE = "Automatic commit of changes for cloud deployment.";
		public const string PUSH_CHANGES_QUESTION = "The repository contains commits that have not been pushed to the server yet. Do you want to push these commits before deploying to the cloud?";

		private readonly IRevCommitter revCommitter;
		private readonly IVersionControlManager versionControlManager;
		private readonly IVersionControlErrorManager versionControlErrorManager;
		private readonly ICommitWorker commitWorker;
		private readonly IDialogs dialogs;

		public CloudDeployPreparer( IRevCommitter revCommitter,
			IVersionControlManager versionControlManager,
			IVersionControlErrorManager versionControlErrorManager,
			ICommitWorker commitWorker,
			IDialogs dialogs )
		{
			this.revCommitter = revCommitter;
			this.versionControlManager = versionControlManager;
			this.versionControlErrorManager = versionControlErrorManager;
			this.commitWorker = commitWorker;
			this.dialogs = dialogs;
		}

		/// <summary>
		/// Returns true when deployment may go ahead. sandboxApp chooses between the silent path
		/// and the path that asks the user.
		/// </summary>
		public bool SynchronizeWithServer( IProject project, bool sandboxApp )
		{
			if ( !sandboxApp )
			{
				return ManuallySynchronizeWithServer( project );
			}

			return AutoSynchronizeWithServer( project );
		}

		private bool AutoSynchronizeWithServer( IProject project )
		{
			// On failure the error has already been shown to the user by
			// TryCheckDeployPrerequisites.
			if ( !TryCheckDeployPrerequisites( project, out DeployPrerequisitesResult prerequisitesResult ) )
			{
				return false;
			}

			if ( prerequisitesResult.UncommittedChanges )
			{
				// Returns straight away with the silent commit's success, so the push step below
				// is not reached when there were uncommitted changes.
				return revCommitter.SilentCommit( project, AUTO_COMMIT_MESSAGE ).State == CommitResultState.Success;
			}

			if ( prerequisitesResult.HasOutgoingCommits &&
				!TryPushToRepository( project ) )
			{
				return false;
			}

			return true;
		}

		private bool ManuallySynchronizeWithServer( IProject project )
		{
			if ( !TryCheckDeployPrerequisites( project, out DeployPrerequisitesResult prerequisitesResult ) )
			{
				return false;
			}

			if ( prerequisitesResult.UncommittedChanges )
			{
				// Commit is passed as the default answer.
				CheckUncommittedChangesEnum answer = dialogs.AskQuestion( COMMIT_CHANGES_QUESTION,
					CheckUncommittedChangesEnum.Commit );

				// DoNotCommit matches no case and falls through to the push check below.
				switch ( answer )
				{
					case CheckUncommittedChangesEnum.Cancel:
						return false;
					case CheckUncommittedChangesEnum.Commit:
						// Commits with an empty message and returns the commit's success at once,
						// without reaching the push check.
						return revCommitter.Commit( project, string.Empty ).State == CommitResultState.Success;
				}
			}

			// Pushes only if there are outgoing commits and the user agrees. If the user declines,
			// the method still returns true and deployment goes ahead with the commits unpushed.
			if ( prerequisitesResult.HasOutgoingCommits &&
				dialogs.AskQuestion( PUSH_CHANGES_QUESTION ) )
			{
				if ( !TryPushToRepository( project ) )
				{
					return false;
				}
			}

			return true;
		}

		/// <param name="prerequisitesResult">null when <see langword="false"/> is returned</param>
		private bool TryCheckDeployPrerequisites( IProject project, out DeployPrerequisitesResult prerequisitesResult )
		{
			// Looks up the operation for the project directory, then runs it on that same
			// directory.
			Result<DeployPrerequisitesResult, VersionControlError> checkDeployPrerequisitesResult =
				versionControlManager.GetOperation<ICheckDeployPrerequisitesOperation>( project.ProjectDir ).Execute( project.ProjectDir );
			if ( ResultOkErrorUtil.IsError( checkDeployPrerequisitesResult, out VersionControlError error ) )
			{
				versionControlErrorManager.HandleErrorInteractive( error );
				prerequisitesResult = null;
				return false;
			}

			prerequisitesResult = checkDeployPrerequisitesResult.OkValue;
			return true;
		}

		private bool TryPushToRepository( IProject project )
		{
			// Pushes the tip of the branch. Errors are shown interactively on both the sandbox
			// path and the manual path.
			if ( ResultOkErrorUtil.IsError( commitWorker.PushToRepository( project, PushKind.BranchTip ), out VersionControlError error ) )
			{
				versionControlErrorManager.HandleErrorInteractive( error );
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// The possible answers to the commit question. The Description attribute gives DoNotCommit
		/// a readable text.
		/// </summary>
		internal enum CheckUncommittedChangesEnum
		{
			Commit,
			[Description( "Do not commit" )]
			DoNotCommit,
			Cancel
		}
	}
}
