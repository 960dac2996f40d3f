/*
 * Abstracts the Git executable as one client whose members each run a Git command and return a
 * Result holding either a value or a GitCommandLineClientError. The two aliases above shorten the
 * Nothing and string forms of that result. Most commands take the repository's working directory;
 * the clone variants take a target checkout directory, GetVersion takes none, and DumpConfig makes
 * it optional. Clone and ClonePartialBlobless accept an optional IGitProgressTracker.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;
using Zenranix.Modeler.VersionControl.Api.Merge;
using Zenranix.Modeler.VersionControl.Api.Rebase;
using static Zenranix.Modeler.VersionControl.Api.Revision;
using GitCommandLineResult = Zenranix.Modeler.Utility.Result<Zenranix.Modeler.Utility.Nothing, Zenranix.Modeler.VersionControl.Git.GitCommandLineClientError>;
using GitCommandLineResultStr = Zenranix.Modeler.Utility.Result<string, Zenranix.Modeler.VersionControl.Git.GitCommandLineClientError>;


namespace Zenranix.Modeler.VersionControl.Git;

/// <summary>
/// Client to handle all the git commands.
/// </summary>

public interface IGitCommandLineClient
{
    string GitLocation { get; }
    /// <summary>
    /// progressTracker defaults to null, so a clone can be started without progress reporting.
    /// </summary>
    GitCommandLineResult Clone(Uri remoteUri, string checkoutDirectory, string branchName, IGitProgressTracker? progressTracker = null);
    GitCommandLineResult CloneLocal(Uri repositoryUri, string checkoutDirectory);
    /// <summary>
    /// Takes a branch like Clone but, unlike Clone and ClonePartialBlobless, accepts no progress
    /// tracker.
    /// </summary>
    GitCommandLineResult CloneNoCheckout(Uri remoteUri, string checkoutDirectory, string branchName);
    /// <summary>
    /// Clone with filter-blob:none, that is a combination of --no-checkout and --filter=blob:none
    /// </summary>
    /// <returns>A boolean indicating whether the remote repository supports clone with filter-blob:none</returns>
    Result<bool, GitCommandLineClientError> ClonePartialBlobless(Uri remoteUri, string checkoutDirectory, string branchName, IGitProgressTracker? progressTracker = null);
    /// <summary>
    /// value is typed as object, so callers can pass non-string settings such as booleans or
    /// numbers.
    /// </summary>
    GitCommandLineResult SetLocalConfigOption(string workingDirectory, string optionName, object value);
    GitCommandLineResult UnsetConfigOption(string workingDirectory, string optionName);
    GitCommandLineResultStr ReadConfigOption(string workingDirectory, string optionName);
    /// <summary>
    /// Clean puts the remote Uri before the working directory, the reverse of most members here.
    /// </summary>
    GitCommandLineResult Clean(Uri remoteUri, string workingDirectory);
    GitCommandLineResult ReFetch(string url, string workingDirectory);
    /// <summary>
    /// isAutoFetch marks a fetch started automatically; Push below has the same shape without this
    /// flag.
    /// </summary>
    GitCommandLineResult Fetch(string remoteName, string remoteUrl, IReadOnlyList<string> refSpecs, string workingDirectory, bool isAutoFetch);
    GitCommandLineResult Push(string remoteName, string remoteUrl, IReadOnlyList<string> refSpecs, string workingDirectory);
    GitCommandLineResult Optimize(string workingDirectory);
    /// <summary>
    /// reference comes before workingDirectory; on success the resolved value is returned as a
    /// string.
    /// </summary>
    GitCommandLineResultStr RevParse(string reference, string workingDirectory);
    GitCommandLineResult SilentPull(Uri remoteUri, string workingDirectory);
    GitCommandLineResult Show(string workingDirectory, string objectSha, Uri remoteUri);
    /// <summary>
    /// Returns the notes on objectSha under notesRef as a list of strings rather than one text.
    /// </summary>
    Result<IList<string>, GitCommandLineClientError> ReadNotes(string workingDirectory, string notesRef, string objectSha);
    /// <summary>
    /// On success this carries a GitMergeStatus instead of Nothing, so the caller learns how the
    /// merge ended.
    /// </summary>
    Result<GitMergeStatus, GitCommandLineClientError> Merge(string workingDirectory, GitSignature signature, string featureBranchRemoteName, GitFastForwardStrategy fastForwardStrategy);
    Result<IList<FileChange>, GitCommandLineClientError> GetChangesOnDisk(string workingDirectory);
    GitCommandLineResult Rebase(string workingDirectory, GitSignature signature, RebaseOption option);
    /// <summary>
    /// signatureMode defaults to SignatureMode.User when omitted.
    /// </summary>
    GitCommandLineResult Commit(string workingDirectory, GitSignature signature, string message, SignatureMode signatureMode = SignatureMode.User);
    GitCommandLineResult AddNotes(string workingDirectory, GitSignature signature, string refNotes, string message);
    GitCommandLineResult MergeAbort(string workingDirectory);
    GitCommandLineResult CherryPickAbort(string workingDirectory);
    GitCommandLineResult RevertAbort(string workingDirectory);
    GitCommandLineResult Reset(string workingDirectory);
    GitCommandLineResultStr GetVersion();
    /// <summary>
    /// The two-argument overload checks out a branch spec; the three-argument overload limits the
    /// checkout to one file or folder from treeish.
    /// </summary>
    GitCommandLineResult Checkout(string workingDirectory, string branchSpec);
    GitCommandLineResult Checkout(string workingDirectory, string treeish, string fileOrFolderPath);
    GitCommandLineResult Restore(string workingDirectory, string commitishOrBranchSpec, string fileOrFolderPath);
    GitCommandLineResult RemoveFile(string workingDirectory, string fileOrFolderPath);
    /// <summary>
    /// commits is a params array, so any number of commits can be passed, including none as far as
    /// the signature goes.
    /// </summary>
    Result<string, GitCommandLineClientError> MergeBase(string workingDirectory, params string[] commits);
    GitCommandLineResult ClearCache(string workingDirectory);
    /// <summary>
    /// Dump Git config
    /// </summary>
    /// <param name="workingDirectory">The current directory</param>
    /// <returns>The dump result in a string</returns>
    GitCommandLineResultStr DumpConfig(string? workingDirectory = null);
    /// <summary>
    /// Dumps the git history
    /// </summary>
    /// <param name="workingDirectory">The current directory</param>
    /// <param name="depth">How far back in time</param>
    /// <returns>The dump result in a string</returns>
    GitCommandLineResultStr DumpHistory(string workingDirectory, int depth, bool includeGraph = false, string? refNotes = null);
    /// <summary>
    /// Dumps the current git status
    /// </summary>
    GitCommandLineResultStr DumpStatus(string workingDirectory);
    Result<IList<Worktree.Worktree>, GitCommandLineClientError> WorktreeList(string workingDirectory);
    GitCommandLineResult WorktreeAdd(string workingDirectory, string path, string sha, bool noCheckout = false);
    GitCommandLineResult WorktreeRemove(string workingDirectory, string path);
    /// <summary>
    /// Start, end and maxCommits are Options, so each bound may be left unset.
    /// </summary>
    Result<Zenranix.Modeler.VersionControl.Api.Services.BranchHistoryResult, GitCommandLineClientError> GetBranchHistory(string workingDirectory, IGitBranch branch, Option<HashRevision> startRevision, Option<HashRevision> endRevision, Option<int> maxCommits, HashSet<Guid> unitIds);
    Result<Revision, GitCommandLineClientError> GetHeadRevision(string workingDirectory);
    /// <summary>
    /// Takes the canonical branch name as a string, whereas the provider's IsBranchTracking takes
    /// an IGitBranch.
    /// </summary>
    Result<bool, GitCommandLineClientError> IsBranchTracking(string workingDirectory, string canonicalBranchName);
    Result<GitRevertStatus, GitCommandLineClientError> RevertCommit(string workingDirectory, string commitSha);
    GitCommandLineResult Add(string workingDirectory, string path);
}
