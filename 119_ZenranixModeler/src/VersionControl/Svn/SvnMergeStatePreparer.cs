/*
 * Builds SVN merge states for the merge machinery. For a branch update it creates an Update state
 * that covers the whole branch, then tries to fill in the branch's start and end revisions using
 * whatever range operation the version control manager offers.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Branches;
using System.Runtime.CompilerServices;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.Svn
{
	[Service]
	internal class SvnMergeStatePreparer : IVersionedMergeStatePreparer
	{
		private readonly IVersionControlManager versionControlManager;

		public VersionControlSystem VersionControlSystem
		{
			get
			{
				return VersionControlSystem.Svn;
			}
		}

		public SvnMergeStatePreparer(IVersionControlManager versionControlManager)
		{
			this.versionControlManager = versionControlManager;
		}

		/// <summary>
		/// Always returns success: if no range operation exists for the repository's system, or if
		/// the operation fails, the revisions are left as the new state holds them and nothing is
		/// reported.
		/// </summary>
		public Result<IMergeState> PrepareRevMergeState(IProject project, IRemoteRepository repository, IRevLine branch)
		{
			SvnMergeState svnMergeState = SvnMergeStatePreparer.CreateMergeState(project, MergeType.Update, repository, Option.Some<IRevLine>(branch));
			// The operation is looked up by the repository's own version control system rather
			// than by SVN directly.
			Option<IGetBranchRevisionRangeOperation> option = this.versionControlManager.TryGetOperation<IGetBranchRevisionRangeOperation>(repository.VersionControlSystem);
			if (option.HasValue)
			{
				Result<BranchRevisionRangeResult, VersionControlError> result = option.Value.Execute(new GetBranchRevisionRangeRequest(repository, branch));
				if (result.IsOk)
				{
					svnMergeState.StartRevision = result.OkValue.StartRevision.AsNum();
					svnMergeState.EndRevision = result.OkValue.EndRevision.AsNum();
				}
			}
			return Result.Success<IMergeState>(svnMergeState);
		}

		private static SvnMergeState CreateMergeState(IProject project, MergeType mergeType, IRemoteRepository repository, Option<IRevLine> mergeBranch)
		{
			if (!mergeBranch.HasValue)
			{
				return new SvnMergeState(project, mergeType, repository);
			}
			// A branch being given is what turns on MergeEntireBranch; with no branch, the state
			// keeps whatever its constructor sets.
			return new SvnMergeState(project, mergeType, repository)
			{
				Branch = mergeBranch.Value,
				MergeEntireBranch = true,
			};
		}

		/// <summary>
		/// The interface member forwards to the static helper so PrepareRevMergeState can share the
		/// same construction.
		/// </summary>
		IMergeState IVersionedMergeStatePreparer.CreateMergeState(IProject project, MergeType mergeType, IRemoteRepository repository, Option<IRevLine> mergeBranch)
		{
			return SvnMergeStatePreparer.CreateMergeState(project, mergeType, repository, mergeBranch);
		}
	}
}
