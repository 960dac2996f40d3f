/*
 * Wraps SharpSvn so that callers can ignore files, check out, list branches, read status and
 * history, merge, and edit a working copy. Each operation opens a short-lived client and disposes
 * it on return. The client comes from one of three factory routes: a local-only client, a client
 * created for a working-copy path, or a client created for a remote URI. Many SvnException
 * failures are logged and rethrown as VersionControlException, or reported through the handler.
 * Others propagate raw. Signing out clears the cached SVN credentials through a local client.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Operations;
using Zenranix.Modeler.VersionControl.Svn;
using SharpSvn;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.Windows
{
	[Service]
	internal class SvnConnector : ISvnConnector
	{
		private readonly ISvnClientFactory svnClientFactory;
		private readonly ISvnLocalClientFactory svnLocalClientFactory;
		private readonly ISvnExceptionHandler svnExceptionHandler;

		public SvnConnector(ISvnClientFactory svnClientFactory, ISvnLocalClientFactory svnLocalClientFactory, ISvnExceptionHandler svnExceptionHandler, ISignInManager signInManager)
		{
			this.svnClientFactory = svnClientFactory;
			this.svnLocalClientFactory = svnLocalClientFactory;
			this.svnExceptionHandler = svnExceptionHandler;
			// Without this subscription, stored SVN credentials would outlive the signed-out user
			// and later clients could still use them.
			signInManager.UserSignedOut += () => LocalClientDo(c => c.ClearCachedCredentials());
		}

		public void Ignore(string filePath)
		{
			var dir = Path.GetDirectoryName(Path.GetFullPath(filePath));

			// If we fail to escape the square brackets, TortoiseSVN will interpret the pattern as a character class
			var pattern = Path.GetFileName(filePath).Replace("[", @"\[").Replace("]", @"\]");
			Ignore(dir, pattern);
		}

		public void Ignore(string containingDirectory, string pattern)
		{
			PathClientDo(containingDirectory, client =>
			{
				client.GetProperty(SvnTarget.FromString(containingDirectory), "svn:ignore", out var ignoreProperties);
				// A pattern counts as present only when it equals one whole line of the existing
				// property. Splitting on both '\r' and '\n' gives empty pieces, but they never
				// match a non-empty pattern.
				if (ignoreProperties != null && ignoreProperties.Split(new[] { '\r', '\n' }).Contains(pattern))
					return;

				// Trimming first keeps blank lines from piling up. For example, an existing
				// "a\r\nb\r\n" plus the pattern "c" becomes "a\r\nb", then a newline, then "c".
				ignoreProperties = (ignoreProperties == null ? string.Empty : ignoreProperties.Trim() + Environment.NewLine) + pattern;
				client.SetProperty(containingDirectory, "svn:ignore", ignoreProperties);
			});
		}

		public bool Checkout(IRemoteRepository remoteRepository, IRevLine branchToCheckout, string targetProjectDirectory)
		{
			var sourceUri = SvnUtil.GetBranchUri(remoteRepository, branchToCheckout);
			using (var client = svnClientFactory.CreateClientFromUri(sourceUri))
			{
				try
				{
					return client.CheckOut(new SvnUriTarget(sourceUri), targetProjectDirectory);
				}
				catch (SvnException e)
				{
					// The handler reports the failure, and callers get false instead of an
					// exception. This differs from the list and history methods.
					svnExceptionHandler.HandleSvnException(e, "An error occurred while downloading the project.");
					return false;
				}
			}
		}

		public void Delete(string path)
		{
			var svnDeleteArgs = new SvnDeleteArgs { Force = true, KeepLocal = false };
			LocalClientDo(c => c.Delete(path, svnDeleteArgs));
		}

		public void Revert(string path)
		{
			LocalClientDo(c => c.Revert(path, new SvnRevertArgs { Depth = SvnDepth.Infinity }));
		}

		public bool IsRemoteDirectoryEmpty(IRemoteRepository remoteRepository, IRevLine branchLine)
		{
			var branchUri = SvnUtil.GetBranchUri(remoteRepository, branchLine);
			try
			{
				var numberOfEntries = 0;
				// The callback counts every entry the listing yields. The single allowed entry is
				// then the one described below.
				UriClientDo(branchUri, c => c.List(SvnTarget.FromUri(branchUri), (s, e) => numberOfEntries++));

				// A branch already created in SVN has at least one entry - assets/.empty, which we need to ignore.
				return numberOfEntries == 1;
			}
			catch (SvnException ex)
			{
				throw CreateVersionControlException("An error occurred while checking the remote directory.", ex);
			}
		}

		public IEnumerable<(IRevLine, DateTime)> GetBranches(IRemoteRepository repository)
		{
			return GetBranchesFromFolder(repository, "branches");
		}

		/// <summary>
		/// The folder name is appended directly to the repository URI's text. The URI must
		/// therefore already end with a separator for the listing path to be valid.
		/// </summary>
		private IEnumerable<(IRevLine, DateTime)> GetBranchesFromFolder(IRemoteRepository repository, string folderName)
		{
			try
			{
				if (string.IsNullOrEmpty(folderName))
				{
					throw new ArgumentException("The folder name must be specified.", nameof(folderName));
				}

				var revLines = new List<(IRevLine, DateTime)>();
				var repositoryUri = repository.RemoteUri;

				UriClientDo(repositoryUri, c =>
				{
					c.List(
						SvnUriTarget.FromString($"{repository.RemoteUri}{folderName}"),
						(s, e) =>
						{
							var relativePath = repositoryUri.MakeRelativeUri(new Uri($"{repository.RemoteUri}{folderName}/{e.Name}"));
							// Only directories with a non-empty path become branches. This drops
							// plain files and the entry for the listed folder itself, whose path
							// is empty. Each branch is paired with its entry's last-changed time.
							if (e.Entry.NodeKind == SvnNodeKind.Directory && !string.IsNullOrEmpty(e.Path))
							{
								var branchLine = SvnBranchFactory.Create(relativePath);
								revLines.Add((branchLine, e.Entry.Time));
							}
						});
				});
				return revLines;
			}
			catch (SvnException ex)
			{
				throw CreateVersionControlException("An error occurred while retrieving the branches.", ex);
			}
		}

		public bool HasLocalChanges(string path)
		{
			return GetChanges(path).Any();
		}

		public ICollection<Change> GetChanges(string localDir, bool retrieveRemoteChanges = false, bool retrieveAllEntries = false)
		{
			try
			{
				var statusArgs = new SvnStatusArgs
				{
					Depth = SvnDepth.Infinity,
					RetrieveAllEntries = retrieveAllEntries,
					RetrieveIgnoredEntries = false,
					RetrieveRemoteStatus = retrieveRemoteChanges
				};
				Collection<SvnStatusEventArgs> statuses = null;
				PathClientDo(localDir, c => c.GetStatus(localDir, statusArgs, out statuses));
				
				// statuses is filled by the client call just above. Ignored entries are excluded,
				// and remote status is only fetched when retrieveRemoteChanges is set.
				return OperationUtil.MapSvnStatusEventToChange(statuses);
			}
			catch (SvnException ex)
			{
				throw CreateVersionControlException("An error occurred while checking for changes on disk.", ex);
			}
		}

		public void CleanUp(string projectDir)
		{
			LocalClientDo(c => c.CleanUp(projectDir));
		}

		public ICommitInfo GetFirstCommit(IRemoteRepository remoteRepository, IRevLine branchLine)
		{
			// The log runs from HEAD down to revision 0, newest first, with no limit. Last() is
			// therefore the oldest commit. Strict node history stops at the copy that created the
			// branch, so this is the branch's own first commit. Last() throws if the log is empty.
			return GetCommitHistory(remoteRepository, branchLine, 0, strictNodeHistory: true, start: SvnRevision.Head, end: null).Last();
		}

		public ICommitInfo GetLastCommit(IRemoteRepository remoteRepository, IRevLine branchLine)
		{
			// A limit of 1 from HEAD returns only the newest commit. First() throws if there is
			// none.
			return GetCommitHistory(remoteRepository, branchLine, 1, strictNodeHistory: true, start: SvnRevision.Head, end: null).First();
		}

		public IList<ICommitInfo> GetCommitHistory(IRemoteRepository remoteRepository, IRevLine branchLine)
		{
			return GetCommitHistory(remoteRepository, branchLine, numberOfCommits: 0, strictNodeHistory: true, start: SvnRevision.Head, end: null);
		}

		public IList<ICommitInfo> GetCommitHistory(IRemoteRepository remoteRepository, 
			IRevLine branchLine,
			int numberOfCommits, 
			Revision start,
			Revision end = null, 
			Func<ICommitInfo, bool> filter = null)
		{
			// The public overload follows history across copies, unlike the three wrappers above.
			return GetCommitHistory(remoteRepository, branchLine, numberOfCommits, strictNodeHistory: false, start: start?.ToSvnRevision(), end: end?.ToSvnRevision(), filter: filter);
		}

		private IList<ICommitInfo> GetCommitHistory(IRemoteRepository remoteRepository,
			IRevLine branchLine,
			int numberOfCommits,
			bool strictNodeHistory,
			SvnRevision start,
			SvnRevision end = null,
			Func<ICommitInfo, bool> filter = null)
		{
			try
			{
				var repositoryUri = remoteRepository.RemoteUri;
				var branchUri = SvnUtil.GetBranchUri(remoteRepository, branchLine);

				var result = new List<ICommitInfo>();
				var logArgs = new SvnLogArgs
				{
					Start = start,
					End = end ?? 0,
					RetrieveProperties =
					{
						"mx:metadata",
						"mx:needs-silent-conversion"
					},
					RetrieveChangedPaths = true,
					StrictNodeHistory = strictNodeHistory
				};

				if (filter == null)
				{
					logArgs.Limit = numberOfCommits;
					UriClientDo(repositoryUri, c => c.Log(branchUri, logArgs, result.Add));
				}
				else
				{
					// To avoid polluting the memory with all log entries we feed the SVN client arguments
					// in chunks. We need to keep track of the max revision number and the number of retrieved
					// revisions separately, since the revision number isn't guaranteed to be continuous.
					logArgs.Limit = 100;
					bool writeHistoryFinished;
					do
					{
						// These counters are reset for each chunk. A chunk with no entries leaves
						// latestRevision at 0, which ends the loop.
						var latestRevision = 0L;
						var numberOfRevisions = 0;

						UriClientDo(repositoryUri, c => c.Log(branchUri, logArgs, item =>
						{
							latestRevision = item.Revision.ToSvnRevision().Revision;
							numberOfRevisions++;

							if (result.Count < numberOfCommits && filter(item))
							{
								result.Add(item);
							}
						}));

						// With a filter and numberOfCommits 0, this condition is true after the
						// first chunk and nothing is ever added, so the result is empty.
						writeHistoryFinished = result.Count >= numberOfCommits || latestRevision <= 1 || numberOfRevisions < logArgs.Limit;
						if (!writeHistoryFinished)
						{
							// Entries arrive newest first, so latestRevision holds the oldest
							// revision in the chunk. Starting one below it avoids reading that
							// revision twice.
							logArgs.Start = latestRevision - 1;
						}
					} while (!writeHistoryFinished);
				}

				return result;
			}
			catch (SvnException ex)
			{
				throw CreateVersionControlException("An error occurred while retrieving the history.", ex);
			}
		}

		public SvnMergeRangeCollection GetMergeRanges(string localPath, IRemoteRepository remoteRepository, IRevLine branchLine)
		{
			var sourceBranchUri = SvnUtil.GetBranchUri(remoteRepository, branchLine);
			var appliedMergeInfo = GetMergeInfo(localPath);

			// An empty collection is returned when the path has no merge info or has never
			// received merges from this branch. Callers therefore never get null.
			return appliedMergeInfo != null && appliedMergeInfo.AppliedMerges.Contains(sourceBranchUri)
				? appliedMergeInfo.AppliedMerges[sourceBranchUri].MergeRanges
				: new SvnMergeRangeCollection();
		}

		private SvnAppliedMergeInfo GetMergeInfo(string localPath)
		{
			SvnAppliedMergeInfo mergeInfo = null;

			PathClientDo(localPath, client => client.GetAppliedMergeInfo(SvnTarget.FromString(localPath), out mergeInfo));

			return mergeInfo;
		}

		public void GetDiffSummary(IRemoteRepository remoteRepository, IRevLine sourceBranchLine, IRevLine targetBranchLine, SvnDiffSummaryArgs diffSummary, out Collection<SvnDiffSummaryEventArgs> summaryArgs)
		{
			var sourceBranchUri = SvnUtil.GetBranchUri(remoteRepository, sourceBranchLine);
			var targetBranchUri = SvnUtil.GetBranchUri(remoteRepository, targetBranchLine);

			using (var client = svnClientFactory.CreateClientFromUri(sourceBranchUri))
			{
				// One client, created from the source URI, serves both targets. Both branches must
				// therefore be reachable with the same credentials.
				client.GetDiffSummary(SvnTarget.FromUri(sourceBranchUri), SvnTarget.FromUri(targetBranchUri), diffSummary, out summaryArgs);
			}
		}

		public SvnInfoEventArgs GetInfo(string filePath)
		{
			SvnInfoEventArgs info = null;

			LocalClientDo(c => c.GetInfo(SvnTarget.FromString(filePath), out info));

			return info;
		}

		public void Add(DirectoryInfo directory)
		{
			LocalClientDo(c => c.Add(directory.FullName));
		}

		public void Add(string filePath)
		{
			// Empty depth schedules only this path. The directory overload above passes no depth
			// and uses the client default.
			LocalClientDo(c => c.Add(filePath, SvnDepth.Empty));
		}

		public void Move(string sourcePath, string destinationPath)
		{
			LocalClientDo(c => c.Move(sourcePath, destinationPath));
		}

		public void Update(string workingCopyDir, SvnUpdateArgs updateArgs)
		{
			PathClientDo(workingCopyDir, c => c.Update(workingCopyDir, updateArgs));
		}

		public void Merge(string projectDir, IRemoteRepository remoteRepository, IRevLine sourceBranchLine, SvnRevisionRange revisionRange, SvnMergeArgs mergeArgs)
		{
			var sourceBranchUri = SvnUtil.GetBranchUri(remoteRepository, sourceBranchLine);
			PathClientDo(projectDir, c => c.Merge(projectDir, SvnTarget.FromUri(sourceBranchUri), revisionRange, mergeArgs));
		}

		public void ReintegrationMerge(string projectDir, IRemoteRepository remoteRepository, IRevLine sourceBranchLine, SvnReintegrationMergeArgs mergeArgs)
		{
			var sourceBranchUri = SvnUtil.GetBranchUri(remoteRepository, sourceBranchLine);
			PathClientDo(projectDir, c => c.ReintegrationMerge(projectDir, SvnTarget.FromUri(sourceBranchUri), mergeArgs));
		}

		/// <summary>
		/// All three helpers dispose the client as soon as the action returns. Results must be
		/// copied out inside the action, as the lambdas that assign captured locals do.
		/// </summary>
		private void LocalClientDo([InstantHandle]Action<ISvnClient> action)
		{
			using (var client = svnLocalClientFactory.CreateLocalClient())
			{
				action(client);
			}
		}

		private void PathClientDo(string workingCopyPath, [InstantHandle]Action<ISvnClient> action)
		{
			using (var client = svnClientFactory.CreateClientFromPath(workingCopyPath))
			{
				action(client);
			}
		}

		private void UriClientDo(Uri repositoryUri, [InstantHandle]Action<ISvnClient> action)
		{
			using (var client = svnClientFactory.CreateClientFromUri(repositoryUri))
			{
				action(client);
			}
		}

		/// <summary>
		/// The exception is logged here and returned rather than thrown, so callers write "throw
		/// CreateVersionControlException(...)". The SvnException is kept as the inner exception.
		/// </summary>
		private VersionControlException CreateVersionControlException(string message, SvnException svnException)
		{
			svnExceptionHandler.LogSvnException(svnException, message);
			return new VersionControlException(message, svnException);
		}
	}
}
