/*
 * Returns the file changes on disk for a Git project, but only when the checked-out branch tracks
 * a remote branch. It opens the repository, checks the head's tracking state, and then hands the
 * open repository to the changes action.
 */
using System;
using System.Collections.Generic;
using LibGit2Sharp;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Actions;
using Zenranix.Modeler.VersionControl.Properties;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{
	[Service]
	internal class GitGetChangesOnDiskOperation : IGetChangesOnDiskOperation
	{
		private readonly IGitGetChangesOnDiskAction getChangesOnDiskAction;

		public GitGetChangesOnDiskOperation(IGitGetChangesOnDiskAction getChangesOnDiskAction)
		{
			this.getChangesOnDiskAction = getChangesOnDiskAction;
		}

		public Result<IReadOnlyList<FileChange>, VersionControlError> Execute(string projectDirectory)
		{
			// The repository stays open for the action's call and is disposed when Execute
			// returns, so the action must finish all its work with it before returning.
			using (var repo = new Repository(projectDirectory))
			{
				// A head without an upstream yields NoRemoteTrackingBranchError, whose message is
				// the resource text prefixed with a short context sentence.
				if (repo.Head.IsTracking is false)
				{
					return NewResult.Error<VersionControlError>(new NoRemoteTrackingBranchError("Failed to compare file changes. " + Resources.NoRemoteTrackingBranchError));
				}

				return getChangesOnDiskAction.Execute(repo, projectDirectory);
			}
		}

		public (Type, VersionControlSystem) Signature => (typeof(IGetChangesOnDiskOperation), VersionControlSystem.Git);
	}
}
