using System;
using System.Collections.Generic;
using System.IO;
using Zenranix.Modeler.VersionControl.Branches;
using SharpSvn;
using RevLine = Zenranix.Modeler.VersionControl.Branches.IRevLine;
using Revision = Zenranix.Modeler.VersionControl.Api.Revision;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.Svn
{
    /// <summary>
    /// Contract for Subversion working copy and repository operations; branches are passed as
    /// revision lines together with the remote repository they belong to.
    /// </summary>
    public interface ISvnConnector
    {
        /// <summary>
        /// Returns whether the working copy at the given path differs from its base revision.
        /// </summary>
        bool HasLocalChanges(string path);
        /// <summary>
        /// Checks the given branch out into the target directory and reports through the return
        /// value whether the checkout happened.
        /// </summary>
        bool Checkout(IRemoteRepository remoteRepository, RevLine branchToCheckout, string targetProjectDirectory);

        /// <summary>
        /// Ignores the newly added file.
        /// </summary>
        void Ignore(string filePath);

        /// <summary>
        /// Adds the pattern to the ignore rules of the containing directory rather than naming a
        /// single file.
        /// </summary>
        void Ignore(string containingDirectory, string pattern);
        void Delete(string path);

        /// <summary>
        /// Gets the branches of a SVN repository along with a 'last modified' date.
        /// </summary>
        IEnumerable<(RevLine revLine, DateTime lastModified)> GetBranches(IRemoteRepository repository);

        /// <summary>
        /// Returns true if the branch has no files and folders on it, for SVN this means it is an empty branch.
        /// </summary>
        /// <param name="remoteRepository">the remote repository info</param>
        /// <param name="branchLine">the branch to check</param>
        /// <returns>true if the branch is empty</returns>
        bool IsRemoteDirectoryEmpty(IRemoteRepository remoteRepository, RevLine branchLine);

        /// <summary>
        /// Retrieves the first commit in the given branch.
        /// </summary>
        /// <param name="remoteRepository">the remote repository info</param>
        /// <param name="branchLine">the branch to retrieve the first commit for</param>
        /// <returns>the first commit of the supplied branch. this can be null if this branch is a new empty branch</returns>
        ICommitInfo GetFirstCommit(IRemoteRepository remoteRepository, RevLine branchLine);

        /// <summary>
        /// Retrieves the last commit in the given branch
        /// </summary>
        /// <param name="remoteRepository">the remote repository info</param>
        /// <param name="branchLine">the branch to retrieve the last commit for</param>
        /// <returns>the last commit of the supplied branch. this can be null if this branch is a new empty branch</returns>
        ICommitInfo GetLastCommit(IRemoteRepository remoteRepository, RevLine branchLine);

        /// <summary>
        /// Retrieves the commit history of the given branch
        /// </summary>
        /// <param name="remoteRepository">The remote repository info</param>
        /// <param name="branchLine">The branch to retrieve the history for</param>
        /// <returns>A list of commits that are in the supplied branch's commit history</returns>
        IList<ICommitInfo> GetCommitHistory(IRemoteRepository remoteRepository, RevLine branchLine);

        /// <summary>
        /// Retrieves the commit history of the given branch
        /// </summary>
        /// <param name="remoteRepository">The remote repository info</param>
        /// <param name="branchLine">The branch to retrieve the history for</param>
        /// <param name="numberOfCommits">The maximum number of commits to obtain</param>
        /// <param name="start">The commit to start from (inclusive)</param>
        /// <param name="filter">Filter results.</param>
        /// <returns>A list of specified number of commits from the supplied revision that are in the supplied branch's commit history</returns>
        IList<ICommitInfo> GetCommitHistory(IRemoteRepository remoteRepository, RevLine branchLine, int numberOfCommits, Revision start, Revision end = null, Func<ICommitInfo, bool> filter = null);

        /// <summary>
        /// By default only local working copy state is reported; the flags also ask for remote
        /// changes or for every entry, not just modified ones.
        /// </summary>
        ICollection<Change> GetChanges(string localDir, bool retrieveRemoteChanges = false, bool retrieveAllEntries = false);

        void Add(DirectoryInfo directory);
        void Add(string filePath);

        void Move(string sourcePath, string destinationPath);

        void Revert(string path);

        /// <summary>
        /// Returns the revision ranges already merged from the branch into the working copy at the
        /// local path.
        /// </summary>
        SvnMergeRangeCollection GetMergeRanges(string localPath, IRemoteRepository remoteRepository, RevLine branchLine);

        /// <summary>
        /// Merges only the given revision range of the source branch into the working copy at the
        /// project directory.
        /// </summary>
        void Merge(string projectDir, IRemoteRepository remoteRepository, RevLine sourceBranchLine,
            SvnRevisionRange revisionRange, SvnMergeArgs mergeArgs);

        /// <summary>
        /// Merges the whole source branch back into the working copy, with no revision range.
        /// </summary>
        void ReintegrationMerge(string projectDir, IRemoteRepository remoteRepository, RevLine sourceBranchLine,
            SvnReintegrationMergeArgs mergeArgs);

        /// <summary>
        /// Results come back through the out collection, one entry per changed path between the two
        /// branches.
        /// </summary>
        void GetDiffSummary(IRemoteRepository remoteRepository, RevLine sourceBranchLine, RevLine targetBranchLine,
            SvnDiffSummaryArgs diffSummary,
            out System.Collections.ObjectModel.Collection<SvnDiffSummaryEventArgs> summaryArgs);
            
        SvnInfoEventArgs GetInfo(string filePath);

        /// <summary>
        /// Update behaviour such as depth and target revision comes from the supplied arguments.
        /// </summary>
        void Update(string workingCopyDir, SvnUpdateArgs updateArgs);

        /// <summary>
        /// Runs Subversion cleanup on the project's working copy.
        /// </summary>
        void CleanUp(string projectDir);
    }
}
