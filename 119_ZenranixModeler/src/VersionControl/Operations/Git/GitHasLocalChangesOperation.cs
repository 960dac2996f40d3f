/*
 * Reports whether a Git working copy has local changes. It first checks that the current branch
 * tracks a remote, failing with a no-tracking-branch error if not. It then asks the
 * changes-on-disk action and passes on its error or whether it found anything.
 */
using System.Linq;
using JetBrains.Annotations;
using LibGit2Sharp;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.UIFramework.Dialogs;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Gui;
using Zenranix.Modeler.VersionControl.Actions;
using Zenranix.Modeler.VersionControl.Properties;
using Zenranix.Util;
using Zenranix.Common;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{
	[Service]
	internal class GitHasLocalChangesOperation : IHasLocalChangesOperation
	{
		private readonly IGitGetChangesOnDiskAction getChangesOnDiskAction;

		public GitHasLocalChangesOperation([NotNull] IGitGetChangesOnDiskAction getChangesOnDiskAction)
		{
			this.getChangesOnDiskAction = getChangesOnDiskAction;
		}

		public Result<bool, VersionControlError> Execute(string projectDirectory)
		{
			using var libGit2Sharp = new Repository(projectDirectory);
			// Without an upstream branch there is nothing to compare against, so no changes are
			// computed.
			if (!libGit2Sharp.Head.IsTracking)
			{
				return NewResult.Error<VersionControlError>(new NoRemoteTrackingBranchError("Failed to compare file changes. " + Resources.NoRemoteTrackingBranchError));
			}
			var changesOnDisk = getChangesOnDiskAction.Execute(libGit2Sharp, projectDirectory);
			if (ResultOkErrorUtil.IsError(changesOnDisk, out var versionControlError))
			{
				return NewResult.Error(versionControlError);
			}
			// True if at least one change was found; an empty result gives false.
			return NewResult.Ok(changesOnDisk.OkValue.Any());
		}

		public (System.Type, VersionControlSystem) Signature => (typeof(IHasLocalChangesOperation), VersionControlSystem.Git);
	}
}
