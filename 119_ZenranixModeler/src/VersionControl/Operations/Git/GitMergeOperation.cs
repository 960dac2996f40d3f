/*
 * Merges the chosen remote branch into the current branch of the project repository. On conflicts,
 * it marks the project file as conflicted and saves the conflicting .mpr versions. The user's
 * signature is retrieved before the repository is touched, and its error is returned as is.
 * NoFastForward asks the merge action for a merge commit even when the head could simply move
 * forward. LibGit2Sharp exceptions become VersionControlError values.
 */
using System;
using System.Linq;
using LibGit2Sharp;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.VersionControl.Actions;
using Zenranix.Modeler.VersionControl.Git;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{
	[Utility.Service]
	internal class GitMergeOperation : IMergeOperation
	{
		private readonly IGitMergeAction mergeAction;
		private readonly IGitSignatureProvider gitSignatureProvider;
		private readonly IGitExceptionHandler gitExceptionHandler;
		private readonly IGitSaveConflictingMprsAction gitSaveConflictingMprsAction;

		public GitMergeOperation(IGitMergeAction mergeAction, IGitSignatureProvider gitSignatureProvider, IGitExceptionHandler gitExceptionHandler, IGitSaveConflictingMprsAction gitSaveConflictingMprsAction)
		{
			this.mergeAction = mergeAction;
			this.gitSignatureProvider = gitSignatureProvider;
			this.gitExceptionHandler = gitExceptionHandler;
			this.gitSaveConflictingMprsAction = gitSaveConflictingMprsAction;
		}

		public Result<Nothing, VersionControlError> Execute(MergeRequest mergeRequest)
		{
			var state = mergeRequest.State;

			using var repo = new Repository(state.ProjectDirectory);

			var signatureResult = gitSignatureProvider.RetrieveCurrentUserSignature(repo);
			
			if (signatureResult.IsError(out var error))
			{
				return NewResult.Error(error);
			}

			try
			{
				// Remote-tracking branches are matched by dropping the head's remote name prefix,
				// so "origin/feature" matches a state branch named "feature"; SingleOrDefault
				// gives null when none matches.
				var target = repo.Branches.SingleOrDefault(b => b.IsRemote && b.FriendlyName.Replace(repo.Head.RemoteName + "/", "") == state.Branch.Name);

				if (target == null)
				{
					return NewResult.Error(new VersionControlError("Target merge branch was not found."));
				}

				var result = mergeAction.Merge(repo, target, signatureResult.OkValue, FastForwardStrategy.NoFastForward);

				// Conflicts do not fail the operation: the flag is set on the state and the
				// conflicting versions are saved, and only a failure to save them is returned as
				// an error.
				if (result.Status == MergeStatus.Conflicts)
				{
					state.SetIsProjectFileConflicted(true);

					var savingResult = gitSaveConflictingMprsAction.SaveConflictedMprFiles(repo, state);
					if (savingResult.IsError)
					{
						return savingResult.Map();
					}
				}

				return NewResult.Ok();
			}
			catch (LibGit2SharpException e)
			{
				return NewResult.Error(gitExceptionHandler.HandleException(e, "Failed to merge changes"));
			}
		}
		public (Type Interface, VersionControlSystem VersionControlSystem) Signature => (typeof(IMergeOperation), VersionControlSystem.Git); 
	}
}
