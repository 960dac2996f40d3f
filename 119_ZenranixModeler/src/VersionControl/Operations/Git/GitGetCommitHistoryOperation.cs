/*
 * Reads the commit history of one branch in a local repository and returns each commit together
 * with its tree changes against every parent. Optional start and end commits narrow the walk, and
 * an optional maximum stops it early. The result is always Ok; exceptions from the repository are
 * not caught.
 */
using System.Collections.Generic;
using System.Linq;
using LibGit2Sharp;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl;
using static Zenranix.Modeler.Core.VersionControl.Revision;
using static MoreLinq.Extensions.DistinctByExtension;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{
	[Service]
	public class GitGetCommitHistoryOperation : IGetCommitHistoryOperation
	{
		public Result<IList<ICommitInfo>, VersionControlError> Execute(CommitHistoryRequest request)
		{
			// Only hash revisions act as bounds: a start or end of any other revision type becomes
			// an empty option and that bound is ignored.
			Option<HashRevision> startRev = Option.From(request.StartCommit as HashRevision);

			Option<HashRevision> endRev = request.EndCommit.Select(r => r as HashRevision);

			IList<ICommitInfo> commits = new List<ICommitInfo>();

			using (var repo = new Repository(request.ProjectDirectory.Value))
			{
				// Single throws when no branch, or more than one, has this friendly name.
				IEnumerable<Commit> commitsToSearch = repo.Branches.Single(b => b.FriendlyName == request.BranchLine.Name).Commits;

				if (startRev.HasValue)
				{
					// The start commit itself is kept; if no commit has that hash, SkipWhile skips
					// everything and the result is empty.
					commitsToSearch = commitsToSearch.SkipWhile(x => x.Sha != startRev.Value.Hash);
				}

				if (endRev.HasValue)
				{
					// The end commit is excluded; if it never appears, the walk runs to the end of
					// the branch's history.
					commitsToSearch = commitsToSearch.TakeWhile(x => x.Sha != endRev.Value.Hash);
				}

				foreach (Commit commit in commitsToSearch)
				{
					// A merge commit is diffed against each parent and entries with the same Oid
					// are merged into one; a root commit has no parents and gets an empty list.
					var addedOrDeletedFiles = commit.Parents
						.SelectMany(parent => repo.Diff.Compare<TreeChanges>(parent.Tree, commit.Tree))
						.DistinctBy(x => x.Oid)
						.ToList();

					commits.Add(new GitCommitInfo(commit, addedOrDeletedFiles));

					// The count is checked after adding, so with MaxCommits 3 the loop stops right
					// after the third commit is added.
					if (request.MaxCommits.HasValue && commits.Count >= request.MaxCommits.Value)
					{
						break;
					}
				}
			}

			return NewResult.Ok(commits);
		}

		public (System.Type, VersionControlSystem) Signature => (typeof(IGetCommitHistoryOperation), VersionControlSystem.Git);
	}
}
