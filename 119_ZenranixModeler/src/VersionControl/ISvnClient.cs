using System;
using System.Collections.ObjectModel;
using System.IO;
using SharpSvn;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl
{
    /// <summary>
    /// Object oriented wrapper of the SvnClient class. Encapsulated functionality of the SvnClient.
    /// </summary>
    public interface ISvnClient : IDisposable
    {
        /// <summary>
        /// Queues a 'log' request to the source control system. 
        /// </summary>
        /// <param name="target">Uri of the repository to get log information from.</param>
        /// <param name="args">See SharpSVN documentation.</param>
        /// <param name="action">Callback that gets called while processing the response.</param>
        bool Log(Uri target, SvnLogArgs args, Action<ICommitInfo> action);

        /// <summary>
        /// Queues a 'log' request to the source control system. 
        /// </summary>
        /// <param name="target">Uri of the repository to get log information from.</param>
        /// <param name="args">See SharpSVN documentation.</param>
        /// <param name="action">Callback that gets called while processing the response.</param>
        bool LogNative(Uri target, SvnLogArgs args, EventHandler<SvnLogEventArgs> action);

        /// <summary>
        /// Queues an asynchronous request to get the root uri of the repository.
        /// </summary>
        /// <param name="target">Target being queried.</param>
        Uri GetRepositoryRoot(string target);

        /// <summary>
        /// Queues a synchronous request for information on a specified target.
        /// </summary>
        /// <param name="target">Path to the file or directory to be queried.</param>
        /// <param name="info">Info about the specified target.</param>
        /// <returns>Value indicating whether or not the operation was successful.</returns>
        bool GetInfo(SvnTarget target, out SvnInfoEventArgs info);

        /// <summary>
        /// Queues a synchronous request for the status of the provided file or folder.
        /// </summary>
        /// <param name="path">Full path to the file or folder on disk.</param>
        /// <param name="statuses">Code indicating the file's status.</param>
        /// <returns>Value indicating whether or not the operation was successful.</returns>
        bool GetStatus(string path, out Collection<SvnStatusEventArgs> statuses);

        /// <summary>
        /// Queues a synchronous request for the status of the provided file or folder.
        /// </summary>
        /// <param name="path">Full path to the file or folder on disk.</param>
        /// <param name="args">See SharpSVN documentation.</param>
        /// <param name="statuses">Code indicating the file's status.</param>
        /// <returns>Value indicating whether or not the operation was successful.</returns>
        bool GetStatus(string path, SvnStatusArgs args, out Collection<SvnStatusEventArgs> statuses);

        /// <summary>
        /// Queues a synchronous request to get the value of a specified property.
        /// </summary>
        /// <param name="target">Target having the property, a path or an URI.</param>
        /// <param name="propertyName">
        /// Name of the property to get the value of.
        /// </param>
        /// <param name="value">
        /// Value of the property that was requested.
        /// </param>
        /// <returns>
        /// true if the property request was successfully queued; false otherwise.
        /// </returns>
        bool GetProperty(SvnTarget target, string propertyName, out string value);

        /// <summary>
        /// Queues a synchronous request to set a new value for the specified property.
        /// </summary>
        /// <param name="target">
        /// The path to a local working copy file or folder whose named property will be set.
        /// </param>
        /// <param name="propertyName">
        /// Name of the property to set.
        /// </param>
        /// <param name="value">
        /// Value to set the property to.  Set to null to delete the property.
        /// </param>
        /// <returns>
        /// true if the property set was successfully queued; false otherwise.
        /// </returns>
        bool SetProperty(string target, string propertyName, string value);

        /// <summary>
        /// Queues an asynchronous request to check out the specified repository to the given
        /// path (file path) in the local file system.
        /// </summary>
        /// <param name="url">
        /// The URL of the repository to check out.
        /// </param>
        /// <param name="path">
        /// The path to the folder to check out the repository to.
        /// </param>
        /// <returns>
        /// true if the check out request was successfully queued; false otherwise.
        /// </returns>
        bool CheckOut(SvnUriTarget url, string path);

        /// <summary>
        /// Queues a synchronous request to export a file or folder to the specified path.
        /// </summary>
        /// <param name="from">
        /// The path of the local working copy file or folder, or the URL of the repository file or folder, to export.
        /// </param>
        /// <param name="toPath">
        /// The path to export to both folders or files
        /// </param>
        bool Export(SvnTarget from, string toPath, SvnExportArgs args);

        /// <summary>
        /// Like the operations above, these return true on success. String paths are local
        /// working-copy paths, and Uri arguments address the repository.
        /// </summary>
        bool Move(string sourcePath, string toPath);

        /// <summary>
        /// This overload sets no depth. Use the SvnDepth overload to control how far below path the
        /// add reaches.
        /// </summary>
        bool Add(string path); 
        bool Add(string path, SvnDepth depth);
        /// <summary>
        /// Delete acts on a working-copy path, so the removal still needs a Commit. RemoteDelete
        /// acts directly on the repository Uri.
        /// </summary>
        bool Delete(string path, SvnDeleteArgs args);
        bool CleanUp(string path);
        bool RemoteDelete(Uri uri, SvnDeleteArgs args);
        /// <summary>
        /// listHandler is raised for each entry while List runs, like the Log callbacks.
        /// </summary>
        bool List(SvnTarget target, EventHandler<SvnListEventArgs> listHandler);
        bool Revert(string path, SvnRevertArgs args);
        bool GetAppliedMergeInfo(SvnTarget target, out SvnAppliedMergeInfo mergeInfo);
        /// <summary>
        /// Copies from source, which may be a path or a Uri, to a repository Uri, and so commits on
        /// the server directly.
        /// </summary>
        bool RemoteCopy(SvnTarget source, Uri toUri, SvnCopyArgs args);
        bool Upgrade(string path);
        /// <summary>
        /// Writes the contents of target into output, a stream the caller supplies.
        /// </summary>
        bool Write(SvnTarget target, Stream output);
        bool Update(string path, SvnUpdateArgs args);
        /// <summary>
        /// SharpSvn leaves result null when there was nothing to commit, even though the call
        /// succeeds.
        /// </summary>
        bool Commit(string path, SvnCommitArgs args, out SvnCommitResult result);
        /// <summary>
        /// Returns the Uri itself rather than a success flag, and path must lie inside a working
        /// copy.
        /// </summary>
        Uri GetUriFromWorkingCopy(string path);
        /// <summary>
        /// Merge applies only mergeRange from source. ReintegrationMerge takes no range and brings
        /// the whole source back.
        /// </summary>
        bool Merge(string targetPath, SvnTarget source, SvnRevisionRange mergeRange, SvnMergeArgs args);
        bool ReintegrationMerge(string targetPath, SvnTarget source, SvnReintegrationMergeArgs args);
        /// <summary>
        /// list holds one entry for each item that differs between from and to.
        /// </summary>
        bool GetDiffSummary(SvnTarget from, SvnTarget to, SvnDiffSummaryArgs args, out Collection<SvnDiffSummaryEventArgs> list);
        /// <summary>
        /// Marks the conflict at path as resolved without changing the file contents.
        /// </summary>
        bool Resolved(string path);
        /// <summary>
        /// Returns nothing, so there is no signal of whether any credentials had been cached.
        /// </summary>
        void ClearCachedCredentials();
    }
}
