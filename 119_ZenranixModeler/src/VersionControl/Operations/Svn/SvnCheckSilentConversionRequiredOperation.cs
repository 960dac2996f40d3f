using System;
using System.Linq;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Svn;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.Operations.Svn
{
	/// <summary>
	/// Operation to find out if a project requires an SVN conversion before the user can start working on the project.
	/// </summary>
	[Service]
	public class SvnCheckSilentConversionRequiredOperation : ICheckSilentConversionRequiredOperation
	{
		private readonly ISvnConnector svnConnector;

		private readonly int PAGE_SIZE = 5;

		public SvnCheckSilentConversionRequiredOperation(ISvnConnector svnConnector)
		{
			this.svnConnector = svnConnector;
		}

		public (Type, VersionControlSystem) Signature => (typeof(ICheckSilentConversionRequiredOperation), VersionControlSystem.Svn);

		public bool Execute(CheckSilentConversionRequest request)
		{
			if (request.LocalCheckout == null)
			{
				return false;
			}

			try
			{
				var (repository, branch) = request.LocalCheckout.Value;
				// Returns null when no commit on the branch is outside the collaboration history,
				// which makes Execute report false.
				var lastNonCollaborationCommit =  FindLastNonCollaborationCommit(repository, branch);
				return lastNonCollaborationCommit != null && lastNonCollaborationCommit.SilentConvert;
			}
			catch (VersionControlException)
			{
				// Occurs if things go wrong during retrieving the project version or branch.
				return false;
			}
		}

		/// <summary>
		/// Pages backwards from head, PAGE_SIZE commits at a time, until a commit that is not a web
		/// modeler commit turns up or the history runs out.
		/// </summary>
		private ICommitInfo FindLastNonCollaborationCommit(IRemoteRepository repository, IRevLine branch)
		{
			Revision lastFetchedRevision = Revision.Head;
			while (true)
			{
				var revisions = svnConnector.GetCommitHistory(repository, branch, PAGE_SIZE, lastFetchedRevision);
				var commit = revisions.FirstOrDefault(commitInfo => !commitInfo.Metadata.IsWebModelerCommit);
				// A page shorter than PAGE_SIZE ends the loop; without this check a branch holding only
				// collaboration commits would never stop paging.
				if (commit != null || revisions.Count < PAGE_SIZE)
				{
					// We found a revision or we didn't find any at all.
					return commit;
				}
				// The next page starts at the oldest revision of this page; whether that revision
				// is fetched again depends on GetCommitHistory.
				lastFetchedRevision = revisions.Last().Revision;
			}
		}
	}
}
