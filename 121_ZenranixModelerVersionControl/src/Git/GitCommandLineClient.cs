/*
 * Runs the git command-line program on behalf of the modeler. Each public method builds a git
 * argument string. Methods that need no output go through Call, and methods that need output go
 * through CallAndRead, which attaches a response reader to parse git's output. Both end in Invoke,
 * which configures a GitRequestBuilder, builds the request and passes it to the shared
 * GitProcessRunner. Commands that create commits, merges, notes or rebases first pass through
 * AddSignature, which puts --no-optional-locks and -c identity settings in front of the
 * subcommand. Exceptions raised while building or running a request come back as a
 * GitCommandLineClientError result and are never thrown to the caller.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.State;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;
using Zenranix.Modeler.VersionControl.Api.Merge;
using Zenranix.Modeler.VersionControl.Api.Rebase;
using Zenranix.Modeler.VersionControl.Api.Services;
using Zenranix.Modeler.VersionControl.Git.Builders;
using Zenranix.Modeler.VersionControl.Git.CommandLine.Readers;
using static Zenranix.Modeler.VersionControl.RevisionMetadata;
using Zenranix.Modeler.VersionControl.Git.Worktree;
using System.Text;
using LibGit2Sharp;

namespace Zenranix.Modeler.VersionControl.Git
{
	/// <summary>
	/// Holds no per-call state: every method builds a fresh request, so the only shared objects are
	/// the runner and the metadata manager.
	/// </summary>
	internal class GitCommandLineClient: IGitCommandLineClient
	{
		private readonly IRevisionMetadataManager revisionMetadataManager;
		/// <summary>
		/// A global git option, so it must come before the subcommand name; AddSignature and
		/// AddNoLock both put it at the very start of the command text.
		/// </summary>
		private const string NO_OPTIONAL_LOCKS = "--no-optional-locks";
		/// <summary>
		/// Single runner used by every command; it is created once in the constructor from the git
		/// path, the authentication, logging and root-context services.
		/// </summary>
		private readonly GitProcessRunner runner;

		public GitCommandLineClient(IGitAuthenticationManager gitAuthenticationManager,
			ILogManager logManager,
			string gitAppPath,
			IRootContext rootContext,
			IRevisionMetadataManager revisionMetadataManager)
		{
			this.revisionMetadataManager = revisionMetadataManager;
			runner = new GitProcessRunner(gitAppPath, gitAuthenticationManager, logManager, rootContext);
		}

		public string GitLocation
		{
			get => runner.GitLocation;
		}

		public Result<Nothing, GitCommandLineClientError> Clone(Uri remoteUri, string checkoutDirectory, string branchName, IGitProgressTracker progressTracker = null)
		{
			// The branch and directory go through QuoteArgument; the remote URI is inserted as
			// Uri.ToString formats it, without quotes. ToRemote attaches the remote to the request
			// and WithProgressTracker attaches the tracker, which may be null.
			return Call($"clone --quiet --progress --branch {QuoteArgument(branchName)} {remoteUri} {QuoteArgument(checkoutDirectory)}", c => c
				.ToRemote(remoteUri)
				.WithProgressTracker(progressTracker));
		}

		public Result<Nothing, GitCommandLineClientError> CloneNoCheckout(Uri remoteUri, string checkoutDirectory, string branchName)
		{
			return Call($"clone --quiet --no-checkout --branch {QuoteArgument(branchName)} {remoteUri} {QuoteArgument(checkoutDirectory)}", c => c
				.ToRemote(remoteUri));
		}

		public Result<Nothing, GitCommandLineClientError> CloneLocal(Uri repositoryUri, string checkoutDirectory)
		{
			// The checkout directory is wrapped in plain double quotes here instead of going
			// through QuoteArgument.
			return Call($"clone --local --quiet {repositoryUri} \"{checkoutDirectory}\"", c => c.ToRemote(repositoryUri));
		}

		public Result<bool, GitCommandLineClientError> ClonePartialBlobless(Uri remoteUri, string checkoutDirectory, string branchName, IGitProgressTracker progressTracker = null)
		{
			// --filter=blob:none clones commits and trees but defers file contents. The -vvv
			// output is what GitPartialCloneReader parses into the returned bool.
			return CallAndRead<bool, GitPartialCloneReader>($"clone --progress --filter=blob:none " +
			                                                $"-vvv --branch {QuoteArgument(branchName)} {remoteUri} {QuoteArgument(checkoutDirectory)}", c => c
				.ToRemote(remoteUri)
				.WithProgressTracker(progressTracker));
		}

		public Result<string, GitCommandLineClientError> DumpConfig(string workingDirectory = null)
		{
			var command = "config --list --show-origin";
			// With no working directory, the request has no repository, so git lists only the
			// configuration visible outside any repository.
			if (!string.IsNullOrEmpty(workingDirectory))
			{
				return CallAndRead(command, c => c
					.OnRepository(workingDirectory));
			}

			return CallAndRead(command);
		}

		public Result<string, GitCommandLineClientError> DumpHistory(string workingDirectory, int depth, bool includeGraph = false, string refNotes = null)
		{
			// Options that are not wanted become empty strings, which leaves extra spaces in the
			// command: depth 5 with no graph and no notes gives "log   -n 5".
			var notesOption = string.IsNullOrEmpty(refNotes) ? string.Empty : "--notes=" + refNotes;
			var graphFlag = includeGraph ? "--graph" : string.Empty;

			return CallAndRead($"log {notesOption} {graphFlag} -n {depth}", c => c
				.OnRepository(workingDirectory));
		}

		public Result<string, GitCommandLineClientError> DumpStatus(string workingDirectory)
		{
			return CallAndRead("status", c => c.OnRepository(workingDirectory));
		}

		public Result<IList<Worktree.Worktree>, GitCommandLineClientError> WorktreeList(string workingDirectory)
		{
			// GitWorktreeListReader turns the listing into Worktree objects.
			return CallAndRead<IList<Worktree.Worktree>, GitWorktreeListReader>($"worktree list", c => c.OnRepository(workingDirectory));
		}

		public Result<Nothing, GitCommandLineClientError> WorktreeAdd(string workingDirectory, string path, string sha, bool noCheckout = false)
		{
			// -f makes git add the worktree even where its safety checks would refuse. Example:
			// path C:\wt, sha abc1 and noCheckout gives: worktree add -f --no-checkout "C:\wt"
			// abc1.
			var builder = new StringBuilder("worktree add -f ");

			if (noCheckout)
			{
				builder.Append("--no-checkout ");
			}

			builder.Append('"').Append(path).Append("\" ").Append(sha);

			return Call(builder.ToString(), c => c.OnRepository(workingDirectory));
		}

		public Result<Nothing, GitCommandLineClientError> WorktreeRemove(string workingDirectory, string path)
		{
			return Call($"worktree remove -f \"{path}\"", c => c.OnRepository(workingDirectory));
		}

		public Result<BranchHistoryResult, GitCommandLineClientError> GetBranchHistory(
			string workingDirectory,
			IGitBranch branch,
			Option<Api.Revision.HashRevision> startRevision,
			Option<Api.Revision.HashRevision> endRevision,
			Option<int> maxCommits,
			HashSet<Guid> unitIds)
		{
			// A new reader is built for each call because it carries the unit id filter and the
			// metadata manager.
			var reader = new BranchHistoryReader(revisionMetadataManager, unitIds);
			var historyCommand = ComposeHistoryCommand(branch, startRevision, endRevision, maxCommits);

			return CallAndRead(historyCommand, reader, c => c.OnRepository(workingDirectory));
		}

		/// <summary>
		/// Chooses the revision range. With end E and start S it gives "E..S", meaning commits
		/// reachable from S but not from E. With end only it gives "E..HEAD". With start only it
		/// gives "S". With neither, it uses the branch's canonical name. The branch is ignored
		/// whenever either revision is given. Example: maxCommits 10 with end E and no start gives
		/// "log -n 10 E..HEAD".
		/// </summary>
		private static string ComposeHistoryCommand(IGitBranch branch, Option<Api.Revision.HashRevision> startRevision, Option<Api.Revision.HashRevision> endRevision, Option<int> maxCommits)
		{
			var builder = new StringBuilder("log ");

			if (maxCommits.HasValue)
			{
				builder.Append($"-n {maxCommits.Value} ");
			}

			if (endRevision.HasValue)
			{
				builder.Append($"{endRevision.Value.Hash}..");
				builder.Append(startRevision.HasValue ? startRevision.Value.Hash : "HEAD");
			}
			else if (startRevision.HasValue)
			{
				builder.Append($"{startRevision.Value.Hash}");
			}
			else
			{
				// The leading space makes "log  refs/heads/x" when there is no count; git treats
				// the repeated space as a separator.
				builder.Append($" {branch.CanonicalName}");
			}

			return builder.ToString();
		}

		public Result<Api.Revision, GitCommandLineClientError> GetHeadRevision(string workingDirectory)
		{
			// "log -1" prints only the newest commit reachable from HEAD, which
			// GitHeadRevisionReader parses.
			return CallAndRead<Api.Revision, GitHeadRevisionReader>("log -1", c => c.OnRepository(workingDirectory));
		}

		public Result<Nothing, GitCommandLineClientError> Add(string workingDirectory, string path)
		{
			return Call($"add \"{path}\"", c => c.OnRepository(workingDirectory));
		}

		public Result<Nothing, GitCommandLineClientError> SetLocalConfigOption(string workingDirectory, string optionName, object value)
		{
			// The value is formatted with its ToString and added without quotes, so a value
			// containing spaces reaches git as several arguments.
			return Call($"config {optionName} {value}", c => c.OnRepository(workingDirectory));
		}

		public Result<Nothing, GitCommandLineClientError> UnsetConfigOption(string workingDirectory, string optionName)
		{
			return Call($"config --unset {optionName}", c => c
				.OnRepository(workingDirectory)
				.WithAdditionalAcceptedErrorCode((int)GitCommandLineExitCode.NoSectionOrName));
		}

		public Result<string, GitCommandLineClientError> ReadConfigOption(string workingDirectory, string optionName)
		{
			// The InvalidConfig exit code is accepted, so that exit status is handed to
			// GitRawReader instead of becoming an error result.
			return CallAndRead<string, GitRawReader>($"config {optionName}", c => c
				.OnRepository(workingDirectory)
				.WithAdditionalAcceptedErrorCode((int)GitCommandLineExitCode.InvalidConfig)
			);
		}

		/// <summary>
		/// Runs three steps in order: fetch, then hard reset to FETCH_HEAD, then remove untracked
		/// and ignored files. Each step runs only if the previous one succeeded, and the first
		/// error is returned.
		/// </summary>
		public Result<Nothing, GitCommandLineClientError> Clean(Uri remoteUri, string workingDirectory)
		{
			var fetchResult = FetchOrigin(remoteUri, workingDirectory);
			if (fetchResult.IsError)
			{
				return fetchResult;
			}

			// Resetting to FETCH_HEAD needs the fetch just made; running it before the fetch would
			// reset to whatever an earlier fetch left behind.
			var resetResult = Call("reset FETCH_HEAD --hard --quiet", c => c.OnRepository(workingDirectory));
			return resetResult.IsError ? resetResult : Call("clean -qdfx", c => c.OnRepository(workingDirectory));
		}

		public Result<Nothing, GitCommandLineClientError> SilentPull(Uri remoteUri, string workingDirectory)
		{
			return Call("pull --quiet", c => c.OnRepository(workingDirectory).ToRemote(remoteUri));
		}

		public Result<Nothing, GitCommandLineClientError> Show(string workingDirectory, string objectSha, Uri remoteUri)
		{
			return Call("show " + objectSha, c => c.OnRepository(workingDirectory).ToRemote(remoteUri));
		}

		public Result<GitMergeStatus, GitCommandLineClientError> Merge(string workingDirectory, GitSignature signature, string featureBranchRemoteName,
			GitFastForwardStrategy fastForwardStrategy)
		{
			// An unknown strategy adds no flag, so git's own configured fast-forward behaviour
			// applies.
			var fastForwardFlag = fastForwardStrategy switch
			{
				GitFastForwardStrategy.FastForwardAllowed => " --ff",
				GitFastForwardStrategy.FastForwardDisallowed => " --no-ff",
				GitFastForwardStrategy.OnlyFastForward => " --ff-only",
				_ => string.Empty
			};

			// --no-commit leaves the merge result in the index and working tree without creating
			// the merge commit. The signature and --no-optional-locks are put in front of this
			// text.
			var commandText = $"merge --no-commit -v -q{fastForwardFlag} {featureBranchRemoteName}";
			var commandResult = AddSignature(signature, commandText, workingDirectory, withNoLock: true);
			if (commandResult.IsError)
			{
				return NewResult.Error(commandResult.ErrorValue);
			}

			// Both exit codes are accepted so that conflicted or partly failed merges reach
			// GitMergeReader, which reports them as a GitMergeStatus instead of an error.
			var mergeResult = CallAndRead<GitMergeStatus, GitMergeReader>(commandResult.OkValue, config: c => c
				.OnRepository(workingDirectory)
				.WithAdditionalAcceptedErrorCode((int)GitCommandLineExitCode.AcceptableMergeConflict)
				.WithAdditionalAcceptedErrorCode((int)GitCommandLineExitCode.UnexpectedMergeError));
			if (mergeResult.IsError)
			{
				return NewResult.Error(mergeResult.ErrorValue);
			}

			return NewResult.Ok(mergeResult.OkValue);
		}

		public Result<Nothing, GitCommandLineClientError> Fetch(string remoteName, string remoteUrl, IReadOnlyList<string> refSpecs, string workingDirectory, bool isAutoFetch)
		{
			return Fetch(remoteUrl, workingDirectory, remoteName + " " + string.Join(" ", refSpecs), isAutoFetch);
		}

		public Result<Nothing, GitCommandLineClientError> ReFetch(string url, string workingDirectory)
		{
			// No remote name is passed, so git picks its default remote. The fetch is always
			// marked manual.
			return Fetch(url, workingDirectory, "--refetch", false);
		}

		private Result<Nothing, GitCommandLineClientError> Fetch(string url, string workingDirectory, string extraArgs, bool isAutoFetch)
		{
			// Passed to git as -c http.extraHeader, so HTTP requests carry whether the fetch was
			// automatic or manual.
			string fetchMode = isAutoFetch ? "automatic" : "manual";
			string fetchModeHeader = $"Fetch-Mode:{fetchMode}";

			// new Uri(url) runs inside the config lambda, which Invoke calls inside its try block,
			// so a malformed URL comes back as an error result.
			return Call($"fetch --verbose --prune --no-auto-gc {extraArgs}", config: c => c
				.OnRepository(workingDirectory)
				.ToRemote(new Uri(url))
				.IsAutoTriggered(isAutoFetch)
				.WithExtraKeys(a =>
				{
					a.AppendFormat("-c http.extraHeader=\"{0}\" ", fetchModeHeader);
				}));
		}

		private Result<Nothing, GitCommandLineClientError> FetchOrigin(Uri remoteUri, string workingDirectory)
		{
			return Call("fetch", c => c.OnRepository(workingDirectory).ToRemote(remoteUri));
		}

		public Result<Nothing, GitCommandLineClientError> Push(string remoteName, string remoteUrl, IReadOnlyList<string> refSpecs, string workingDirectory)
		{
			// As with Fetch, an invalid remoteUrl throws inside the config lambda and becomes an
			// error result in Invoke.
			return Call("push --quiet " + remoteName + " " + string.Join(" ", refSpecs), c => c
				.OnRepository(workingDirectory)
				.ToRemote(new Uri(remoteUrl)));
		}

		public Result<Nothing, GitCommandLineClientError> Optimize(string workingDirectory)
		{
			return Call("gc", c => c.OnRepository(workingDirectory));
		}

		public Result<string, GitCommandLineClientError> RevParse(string reference, string workingDirectory)
		{
			return CallAndRead<string, RevParseReader>("rev-parse --quiet " + reference, c => c.OnRepository(workingDirectory));
		}

		public Result<IList<FileChange>, GitCommandLineClientError> GetChangesOnDisk(string workingDirectory)
		{
			var reader = new ChangesOnDiskReader();
			// -u makes status list every untracked file, not just untracked folders, for
			// ChangesOnDiskReader to parse.
			return CallAndRead("status -u", reader, c => c.OnRepository(workingDirectory));
		}

		public Result<Nothing, GitCommandLineClientError> Rebase(string workingDirectory, GitSignature signature, RebaseOption option)
		{
			// The option's caption supplies the rebase flags. A blank caption falls back to "-m
			// --update-refs".
			var commandText = "rebase " + GetStringOptionFrom(option);
			// Only Merge and Interactive get identity settings, since these rebases create
			// commits. Every other option only gets --no-optional-locks.
			if (option == RebaseOption.Merge || option == RebaseOption.Interactive)
			{
				var commandTextResult = AddSignature(signature, commandText, workingDirectory, withNoLock: true);
				if (commandTextResult.IsError)
				{
					return NewResult.Error(commandTextResult.ErrorValue);
				}

				commandText = commandTextResult.OkValue;
			}
			else
			{
				commandText = AddNoLock(commandText);
			}

			return Call(commandText, c => c.OnRepository(workingDirectory));

			string GetStringOptionFrom(RebaseOption _option)
			{
				var caption = EnumUtil.GetCaption(_option);
				const string RebaseInteractiveFlags = "-m --update-refs";
				return string.IsNullOrWhiteSpace(caption) ? RebaseInteractiveFlags : caption;
			}
		}

		public Result<Nothing, GitCommandLineClientError> Commit(string workingDirectory, GitSignature signature,
			string message, SignatureMode signatureMode = SignatureMode.Default)
		{
			// -a stages changes to already tracked files before committing. The message goes
			// through QuoteArgument so that spaces and quotes stay in one argument.
			var commandText = "commit -a -m " + QuoteArgument(message);
			var commandTextResult = AddSignature(signature, commandText, workingDirectory, withNoLock: true, signatureMode: signatureMode);
			// When the signature cannot be formed, git is never run and the error is returned
			// instead.
			if (!commandTextResult.IsError)
			{
				return Call(commandTextResult.OkValue, c => c.OnRepository(workingDirectory));
			}
			else
			{
				return NewResult.Error(commandTextResult.ErrorValue);
			}
		}

		public Result<Nothing, GitCommandLineClientError> AddNotes(string workingDirectory, GitSignature signature, string refNotes, string message)
		{
			// Attaches the quoted message as a note under refNotes to the current HEAD commit,
			// since no object is named.
			var commandText = "notes --ref " + refNotes + " add -m " + QuoteArgument(message);
			var commandTextResult = AddSignature(signature, commandText, workingDirectory, withNoLock: true);
			if (!commandTextResult.IsError)
			{
				return Call(commandTextResult.OkValue, c => c.OnRepository(workingDirectory));
			}
			else
			{
				return NewResult.Error(commandTextResult.ErrorValue);
			}
		}

		public Result<IList<string>, GitCommandLineClientError> ReadNotes(string workingDirectory, string notesRef, string objectSha)
		{
			// GitMetadataReader turns the shown note into a list of strings.
			return CallAndRead<IList<string>, GitMetadataReader>("notes --ref " + notesRef + " show " + objectSha, c => c.OnRepository(workingDirectory));
		}

		public Result<Nothing, GitCommandLineClientError> MergeAbort(string workingDirectory)
		{
			return Call("merge --abort", c => c.OnRepository(workingDirectory));
		}

		public Result<Nothing, GitCommandLineClientError> RevertAbort(string workingDirectory)
		{
			return Call("revert --abort", c => c.OnRepository(workingDirectory));
		}

		public Result<Nothing, GitCommandLineClientError> CherryPickAbort(string workingDirectory)
		{
			return Call("cherry-pick --abort", c => c.OnRepository(workingDirectory));
		}

		public Result<Nothing, GitCommandLineClientError> Reset(string workingDirectory)
		{
			// Throws away all staged and unstaged changes to tracked files. Untracked files are
			// kept.
			return Call("reset --hard HEAD", c => c.OnRepository(workingDirectory));
		}

		public bool IsRebaseSupported => GitCommandLineClientVersionExtension.IsRebaseSupported(this);

		public Result<string, GitCommandLineClientError> GetVersion()
		{
			return CallAndRead<string, GitVersionReader>("--version");
		}

		public Result<Nothing, GitCommandLineClientError> Checkout(string workingDirectory, string branchSpec)
		{
			// -f makes checkout overwrite local changes instead of refusing to switch.
			return Call("checkout -f " + branchSpec, c => c.OnRepository(workingDirectory));
		}

		public Result<Nothing, GitCommandLineClientError> Checkout(string workingDirectory, string treeish, string fileOrFolderPath)
		{
			// With a path, only that file or folder is overwritten from treeish; HEAD stays where
			// it is.
			return Call($"checkout -f {treeish} \"{fileOrFolderPath}\"", c => c.OnRepository(workingDirectory));
		}

		public Result<Nothing, GitCommandLineClientError> Restore(string workingDirectory, string commitishOrBranchSpec, string fileOrFolderPath)
		{
			return Call($"restore --source={commitishOrBranchSpec} \"{fileOrFolderPath}\"", c => c.OnRepository(workingDirectory));
		}

		public Result<Nothing, GitCommandLineClientError> RemoveFile(string workingDirectory, string fileOrFolderPath)
		{
			return Call($"rm \"{fileOrFolderPath}\"", c => c.OnRepository(workingDirectory));
		}

		public Result<string, GitCommandLineClientError> MergeBase(string workingDirectory, params string[] commits)
		{
			// Commits are joined with spaces. Example: "a1" and "b2" give "merge-base a1 b2", and
			// GitOneLineReader returns the single output line.
			return CallAndRead<string, GitOneLineReader>("merge-base " + string.Join(" ", commits), c => c.OnRepository(workingDirectory));
		}

		public Result<bool, GitCommandLineClientError> IsBranchTracking(string workingDirectory, string canonicalBranchName)
		{
			// for-each-ref prints the ref if it exists; GitIsBranchTrackingReader turns that
			// output into the bool.
			return CallAndRead<bool, GitIsBranchTrackingReader>("for-each-ref " + canonicalBranchName, c => c.OnRepository(workingDirectory));
		}

		public Result<Nothing, GitCommandLineClientError> ClearCache(string workingDirectory)
		{
			// Removes every path from the index while leaving the files on disk, so they show up
			// again as untracked or to be added.
			return Call("rm --cached -r .", c => c.OnRepository(workingDirectory));
		}

		public Result<GitRevertStatus, GitCommandLineClientError> RevertCommit(string workingDirectory, string commitSha)
		{
			// --mainline 1 tells git to revert a merge commit relative to its first parent.
			// --no-commit leaves the revert uncommitted. The conflict exit code is accepted so
			// that GitRevertReader can report a conflicted revert.
			return CallAndRead<GitRevertStatus, GitRevertReader>($"revert --mainline 1 --no-commit {commitSha}", c => c.OnRepository(workingDirectory).
				WithAdditionalAcceptedErrorCode((int)GitCommandLineExitCode.AcceptableMergeConflict));
		}

		/// <summary>
		/// Triples every double quote and, only on Windows, also wraps the text in quotes. Example:
		/// a"b gives "a"""b" on Windows and a"""b on other platforms.
		/// </summary>
		private static string EscapeDoubleQuotation(string text)
		{
			var escaped = System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Windows) ? "\"" : "";
			return new StringBuilder(text)
				.Replace("\"", "\"\"\"")
				.Insert(0, escaped)
				.Append(escaped)
				.ToString();
		}

		/// <summary>
		/// Quotes one argument using the Windows command-line parsing rules for backslashes and
		/// quotes. Backslashes are counted, not written right away. Before a quote they are
		/// doubled, plus one more to escape the quote. Before any other character they are written
		/// as they are. Null becomes "".
		/// </summary>
		private static string QuoteArgument(string value)
		{
			var builder = new StringBuilder("\"");
			var backslashes = 0;
			foreach (var ch in value ?? string.Empty)
			{
				if (ch == '\\')
				{
					backslashes++;
					continue;
				}

				if (ch == '"')
				{
					builder.Append('\\', backslashes * 2 + 1).Append('"');
				}
				else
				{
					builder.Append('\\', backslashes).Append(ch);
				}

				backslashes = 0;
			}

			// Trailing backslashes are doubled so they do not escape the closing quote. Example:
			// C:\dir\ becomes "C:\dir\\" and say "hi" becomes "say \"hi\"".
			return builder.Append('\\', backslashes * 2).Append('"').ToString();
		}

		/// <summary>
		/// Builds the text in this order: optional --no-optional-locks, then the -c identity pairs,
		/// then the command. Example: withNoLock true with commit text "commit -m x" gives:
		/// --no-optional-locks -c "user.name=N" -c "user.email=E" commit -m x.
		/// </summary>
		private Result<string, GitCommandLineClientError> AddSignature(GitSignature signature, string commandText, string workingDirectory,
			bool withNoLock = false, SignatureMode signatureMode = SignatureMode.Default)
		{
			var signatureArgs = GetSignatureArgs(signature, signatureMode);

			// The space between the lock option and the signature comes from GetSignatureArgs,
			// whose output always starts with " -c ".
			var text = new StringBuilder(withNoLock? NO_OPTIONAL_LOCKS : string.Empty);
			if (string.IsNullOrWhiteSpace(signatureArgs))
			{
				return NewResult.Error(new GitCommandLineClientError("Could not retrieve user signature"));
			}

			text.Append(signatureArgs).Append(' ').Append(commandText);
			return NewResult.Ok(text.ToString());
		}

		private string AddNoLock(string commandText)
		{
			return new StringBuilder(NO_OPTIONAL_LOCKS).Append(' ').Append(commandText).ToString();
		}

		private string GetSignatureArgs(GitSignature signature, SignatureMode mode = SignatureMode.Default)
		{
			StringBuilder UpdateWithSignature(StringBuilder builder, string userType)
			{
				// Each key=value pair is quoted as a whole, so a user name with spaces stays a
				// single -c argument.
				return builder.Append(" -c ").Append(QuoteArgument(userType + ".name=" + signature.UserName))
					.Append(" -c ").Append(QuoteArgument(userType + ".email=" + signature.Email));
			}

			var sb = new StringBuilder();
			// The mode picks which git identity keys to set. AuthorAndCommitter calls the helper
			// twice on the same builder, giving four -c pairs: author first, then committer.
			// Unknown modes fall back to the user keys.
			return mode switch
			{
				SignatureMode.Default => UpdateWithSignature(sb, "user").ToString(),
				SignatureMode.AuthorOnly => UpdateWithSignature(sb, "author").ToString(),
				SignatureMode.CommitterOnly => UpdateWithSignature(sb, "committer").ToString(),
				SignatureMode.AuthorAndCommitter => UpdateWithSignature(UpdateWithSignature(sb, "author"), "committer").ToString(),
				_ => UpdateWithSignature(sb, "user").ToString()
			};
		}

		/// <summary>
		/// Raw form: returns git's output as text through a fresh GitRawReader.
		/// </summary>
		private Result<string, GitCommandLineClientError> CallAndRead(string command, Action<GitRequestBuilder<string>> config = null)
		{
			var reader = new GitRawReader();
			return CallAndRead(command, reader, config);
		}

		/// <summary>
		/// Activator creates a new reader for every call, so readers never share parsing state
		/// between commands.
		/// </summary>
		private Result<TResponse, GitCommandLineClientError> CallAndRead<TResponse, TReader>(string command, Action<GitRequestBuilder<TResponse>> config = null)
			where TReader : class, IResponseReader<TResponse>, new()
		{
			var reader = Activator.CreateInstance<TReader>();
			return CallAndRead(command, reader, config);
		}

		/// <summary>
		/// The order matters: the reader is attached first, then the reader's extra output-layout
		/// arguments are added, and the caller's config runs last, after the reader's settings.
		/// </summary>
		private Result<TResponse, GitCommandLineClientError> CallAndRead<TResponse>(string command, IResponseReader<TResponse> reader, Action<GitRequestBuilder<TResponse>> config = null)
		{
			return Invoke<TResponse>(command, builder =>
			{
				builder.WithResponseReader(reader);
				builder.WithExtraArguments(reader.GetOutputLayoutExtraArguments());
				config?.Invoke(builder);
			});
		}

		private Result<Nothing, GitCommandLineClientError> Call(string command, Action<GitRequestBuilder<Nothing>> config)
		{
			return Invoke(command, config);
		}

		/// <summary>
		/// Everything happens inside the try block: the config lambda, Build and Run. So an
		/// exception from any of them, such as a bad URI, becomes an error result. On success, the
		/// runner's own Result is returned unchanged.
		/// </summary>
		private Result<TResponse, GitCommandLineClientError> Invoke<TResponse>(string command, Action<GitRequestBuilder<TResponse>> config)
		{
			try
			{
				var builder = new GitRequestBuilder<TResponse>(command);
				config(builder);

				var request = builder.Build();
				var result = runner.Run(request);
				return result;
			}
			catch (Exception e)
			{
				return NewResult.Error(new GitCommandLineClientError(e));
			}
		}
	}
}
