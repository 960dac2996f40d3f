using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.VersionControl.Branches;
using System;
using System.IO;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl
{
    /// <summary>
    /// This interface provides functionality to interact with remote  <see cref="IRemoteRepository">repositories</see> and to perform operations on local directories. It provides operations like
    /// <list type="bullet">
    /// <item>Setting up a new <see cref="IRemoteRepository">repository</see></item>
    /// <item>Importing a directory</item>
    /// <item>Checking out a <see cref="IRevLine">branch</see></item>
    /// <item>Exporting a revision</item>
    /// <item>Updating a local directory</item>
    /// <item>Committing changes</item>
    /// <item>Ignoring a file or directory from version control</item>
    /// <item>Moving a file or a directory</item>
    /// <item>Deleting a file or a directory</item>
    /// </list>
    /// 
    /// General notes:
    /// <list type="bullet">
    /// <item>Remote repositories are supposed to use URIs in the form repo-type+protocol://host[:port]/rev-line</item>
    /// <item>File paths always are file system paths (c:\dir\dir\file.txt, /dir/dir/file.txt)</item>
    /// <item>With team functionality (collaboration) we try to keep a working copy on the user's computer upto date by some means. In this case finding paths becomes ambiguous. This is not supported.
    /// So only perform file operations on working copies</item>
    /// <item>With the SVN version control system it is not possible to remove empty directories from repositories. By convention we place a file named EmptyDir.txt in repositories. Client code shouldn't worry about this in the interface 
    /// (it updates the repository as it should), but is expected to handle it 'at random' places (like listing all the changed files in a branch).</item>
    /// </list>
    /// </summary>
    public interface IVersionControlConnector
    {
        /// <summary>
        /// Retrieves the Uri of the remote root repository associated with the file (= svn root)
        /// The file must be under version control.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns>the uri of the remote root repository associated with the file</returns>
        Uri GetRepositoryRoot(string filePath);

        /// <summary>
        /// Retrieves the working copy root uri (= svn URL in the info command of the file)
        /// The file must be under version control.
        /// 
        /// Example:
        /// Value in working copy svn URL
        /// svn://host/program/netprog.log    program/branches/model
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns>the uri of the remote working copy root</returns>
        Uri GetUriFromWorkingCopy(string filePath);

        /// <summary>
        /// Determines whether the path has local changes.
        /// </summary>
        /// <param name="path">The file path or folder</param>
        /// <param name="ignoreRootDirChanges">Optional parameter to set if changes to root directory should be ignored</param>
        /// <returns>true if there are local changes to the path; false otherwise</returns>
        bool HasLocalChanges(string path, bool ignoreRootDirChanges = false);

        /// <summary>
        /// Checks out the directory with all its files from the branch specified by the branchToCheckout parameter.
        /// </summary>
        /// <param name="remoteRepository">The repository</param>
        /// <param name="branchToCheckout">The branch to checkout</param>
        /// <param name="targetProjectDirectory">The directory that the branch will be checked out to</param>
        /// <returns>true if the operation succeeds; false otherwise</returns>
        bool Checkout(IRemoteRepository remoteRepository, IRevLine branchToCheckout, string targetProjectDirectory);

        /// <summary>
        /// Tags the specified branch with a tag name and description
        /// </summary>
        /// <param name="remoteRepository">The repository</param>
        /// <param name="branchLine">The branch</param>
        /// <param name="commit">The commit</param>
        /// <param name="tagName">The tag name</param>
        /// <param name="description">The description</param>
        /// <returns>true if the operation succeeds; false otherwise</returns>
        bool Tag(IRemoteRepository remoteRepository, IRevLine branchLine, ICommitInfo commit, string tagName, string description);

        /// <summary>
        /// This operation tells the version control system to ignore the file that is specified by the filePath parameter from being included into version control.
        /// If the filePath parameter does not specify path then an exception is thrown.
        /// </summary>
        /// <param name="filePath">The path to ignore</param>
        void Ignore(string filePath);

        /// <summary>
        /// This method is convenience implementation for easy ignoring directories/files by specifying directory and pattern to ignore.
        /// The file pattern supports wildcards:
        /// Match the filename with a string edited with wildcards, using:
        ///* to match on any string of 0 or more characters
        /// ? to match any single character
        /// [set] to match any character in the set. Sets are one or more characters bracketed. A hyphen between
        ///characters implies an ascending range. For example, [acxz] matches any one of "a", "c", "x",
        ///or "z", whereas [a-d] matches any one of "a", "b", "c", and "d".
        ///[!set] Same as [set], except that it matches any characters that are not in the set.
        ///
        /// see: http://www.computerhope.com/unix/ugrep.htm
        ///
        /// </summary>
        /// <param name="containingDirectory">The directory to  ignore</param>
        /// <param name="pattern">filename pattern to ignore (in globbing patterns)</param>
        void Ignore(string containingDirectory, string pattern);

        /// <summary>
        /// This operation deletes a file or a directory specified by the path parameter.
        /// If the path does not exist or the file or directory cannot be deleted then an exception is thrown.
        /// If the path is a file and the deletion is committed after the delete operation, then the file will be absent from the repository history, 
        /// i.e. the file must not have been checked in before.
        /// </summary>
        /// <param name="path">The path to delete</param>
        void Delete(string path);

        /// <summary>
        /// Moves the file in either the local file system or onto a remote repository.
        /// </summary>
        /// <param name="mode">The mode in which to perform the move (depending on this parameter, either the local file system or the repository is affected by the move)</param>
        /// <param name="what">Textual description of the contents of the file that is moved</param>
        /// <param name="srcFilePath">The original path to the file</param>
        /// <param name="dstFilePath">The new path to the file</param>
        /// <returns>true if the operation succeeds; false otherwise</returns>
        bool MoveFile(ActionMode mode, string what, string srcFilePath, string dstFilePath);

        /// <summary>
        /// Deletes a file.
        /// </summary>
        /// <param name="what">Name of object being deleted</param>
        /// <param name="filePath">File to delete</param>
        void DeleteFile(string what, string filePath);

        /// <summary>
        /// Performs a reset all changes in the working copy
        /// </summary>
        /// <param name="path"></param>
        void Revert(string path);

        /// <summary>
        /// Deletes the repository exclusively, i.e. in the repository.
        /// </summary>
        /// <param name="remoteRepository">The repository</param>
        /// <param name="branchLine">The branch whose contents to remove.</param>
        /// <param name="logMessage">The log message to display in the repository log.</param>
        void RemoteDelete(IRemoteRepository remoteRepository, IRevLine branchLine, string logMessage);

        /// <summary>
        /// Creates a new branch out of an existing branch.
        /// </summary>
        /// <param name="remoteRepository">The remote repository</param>
        /// <param name="sourceUri">Defines the source of the new branch</param>
        /// <param name="commit">Specifies the commit to base the new branch on. May be null for branching a local change</param>
        /// <param name="sourceDescription">Optional description of the source branch (for the commit log)</param>
        /// <param name="targetBranchLine">The new branch</param>
        /// <param name="newBranchName"></param>
        /// <returns>True when the branching succeeded</returns>
        bool Branch(Uri sourceUri, ICommitInfo commit, string sourceDescription, IRemoteRepository remoteRepository, IRevLine targetBranchLine, string newBranchName);

        /// <summary>
        /// Moves the directory in either the local file system or onto a remote location.
        /// </summary>
        /// <param name="what">Textual description of the contents of the directory that is moved</param>
        /// <param name="srcDir">The original path to the directory</param>
        /// <param name="dstDir">The new path to the directory</param>
        /// <returns></returns>
        bool MoveDirectory(string what, string srcDir, string dstDir);

        /// <summary>
        /// Deletes a directory.
        /// </summary>
        /// <param name="what">Textual description of the contents of the directory that is deleted</param>
        /// <param name="dir">The directory to delete</param>
        void DeleteDirectory(string what, string dir);

        /// <summary>
        /// Retrieves a list of branches that are in the repository, together with their creation dates.
        /// </summary>
        /// <param name="repository">The repository</param>
        /// <returns>List of branches with creation dates</returns>
        IEnumerable<(IRevLine revLine, DateTime lastModified)> GetBranches(VersionControl.Api.IRemoteRepository repository);

        /// <summary>
        /// Determines whether a repository is empty (does not contain any files or directories).
        /// </summary>
        /// <param name="remoteRepository">The repository</param>
        /// <param name="branchLine">The branch to check</param>
        /// <returns>True iff the repository contains no files/directories</returns>
        bool IsRemoteDirectoryEmpty(IRemoteRepository remoteRepository, IRevLine branchLine);

        /// <summary>
        /// Tries to retrieve the first commit in the repository.
        /// </summary>
        /// <param name="remoteRepository">The repository</param>
        /// <param name="branchLine"></param>
        /// <returns>The first commit in the repository</returns>
        ICommitInfo GetFirstCommit(IRemoteRepository remoteRepository, IRevLine branchLine);

        /// <summary>
        /// Retrieves the last commit in the repository.
        /// </summary>
        /// <param name="remoteRepository">The repository</param>
        /// <param name="branchLine"></param>
        /// <returns>The last commit in the repository</returns>
        ICommitInfo GetLastCommit(IRemoteRepository remoteRepository, IRevLine branchLine);

        /// <summary>
        /// Retrieves all the information about the commit history of the project
        /// </summary>
        /// <param name="remoteRepository">The remote repository</param>
        /// <returns>List with commit info objects</returns>
        IList<ICommitInfo> GetCommitHistory(IRemoteRepository remoteRepository, IRevLine branchLine);

        /// <summary>
        /// Retrieves the requested number of commits from the repository.
        /// </summary>
        /// <param name="remoteRepository">The repository</param>
        /// <param name="branchLine"></param>
        /// <param name="numberOfCommits">The number of commits to retrieve</param>
        /// <param name="start">The starting commit. Defaults to the head revision.</param>
        /// <param name="end">The last commit to retrieve, defaults to the first commit</param>
        /// <param name="filter">Only commits that match the filter are selected</param>
        /// <returns>A list containing commit objects of length compliant with the value of the numberOfCommits parameter</returns>
        IList<ICommitInfo> GetCommitHistory(IRemoteRepository remoteRepository, IRevLine branchLine, int numberOfCommits, Revision start, Revision end = null, Func<ICommitInfo, bool> filter = null);

        /// <summary>
        /// Retrieves a list of all the tags in the repository including the path of the tag, the name of the tag and the last revision the tag.
        /// </summary>
        /// <param name="repository">The repository</param>
        /// <returns>A list with tags with name, path, last revision and description</returns>
        ICollection<RevTag> GetTags(IRemoteRepository repository);

        /// <summary>
        /// Exports the contents of the remote repository, specified by the revision, to the directory specified by the targetProjectDirectory parameter.
        /// </summary>
        /// <param name="remoteRepository">The remote repository</param>
        /// <param name="revision">The revision</param>
        /// <param name="targetProjectDirectory"></param>
        /// <returns>true when the export succeeded; false otherwise</returns>
        bool Export(IRemoteRepository remoteRepository, IRevLine branchLine, Revision revision, string targetProjectDirectory);

        /// <summary>
        /// Retrieves all the changed items between a Working Copy and certain revision.
        /// </summary>
        /// <param name="localDir">
        ///  The working copy path. 
        ///  MUST be a path on local file-system (URL is not acceptable). 
        ///  Paths relative to the current working directory are acceptable and 
        ///  internally converted to absolute paths before being sent to repository.
        /// </param>
        /// <param name="retrieveRemoteChanges"></param>
        /// <param name="retrieveAllEntries">True if entries that are not changed should also be retrieved.</param>
        /// <returns>
        /// Collection of Change objects for each changed file/directory.
        /// </returns>
        ICollection<Change> GetChanges(string localDir, bool retrieveRemoteChanges = false, bool retrieveAllEntries = false);

        /// <summary>
        /// Moves a file or a directory
        /// </summary>
        /// <param name="sourcePath"></param>
        /// <param name="destinationPath"></param>
        void Move(string sourcePath, string destinationPath);

        /// <summary>
        /// Cleans up the working copy of the project directory (the working-copy lock handler's call)
        /// </summary>
        void CleanUp(string projectDir);
    }
}
