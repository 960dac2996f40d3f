/*
 * Puts a SharpSvn SvnClient behind the ISvnClient interface. Almost every method forwards to the
 * SvnClient method of the same name and returns its bool result and out values unchanged. Log
 * differs: it turns each log event into an SvnCommitInfo. ClearCachedCredentials works on the
 * client's authentication cache rather than a repository. The adapter owns the wrapped client and
 * disposes it in Dispose.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.VersionControl;
using SharpSvn;
using SharpSvn.Security;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl
{
	public class SvnClientAdapter : ISvnClient
	{
		/// <summary>
		/// The client is stored without a check, so a null client only fails when the first method
		/// is called.
		/// </summary>
		public SvnClientAdapter(SvnClient svnClient) => this.svnClient = svnClient;

		/// <summary>
		/// The event sender is dropped and each SvnLogEventArgs is wrapped in an SvnCommitInfo
		/// before the action runs, so callers see revision, author, metadata and changed files
		/// instead of raw SharpSvn data.
		/// </summary>
		public bool Log(Uri target, SvnLogArgs args, Action<ICommitInfo> action)
			=> this.svnClient.Log(target, args, (_, a) => action(new SvnCommitInfo(a)));

		/// <summary>
		/// Passes the caller's handler straight to SharpSvn, for callers that need fields
		/// SvnCommitInfo does not expose.
		/// </summary>
		public bool LogNative(Uri target, SvnLogArgs args, EventHandler<SvnLogEventArgs> action)
			=> this.svnClient.Log(target, args, action);

		public Uri GetRepositoryRoot(string target) => this.svnClient.GetRepositoryRoot(target);

		public bool GetInfo(SvnTarget target, out SvnInfoEventArgs info) => this.svnClient.GetInfo(target, out info);

		public bool GetStatus(string path, out Collection<SvnStatusEventArgs> statuses)
			=> this.svnClient.GetStatus(path, out statuses);

		public bool GetStatus(string path, SvnStatusArgs args, out Collection<SvnStatusEventArgs> statuses)
			=> this.svnClient.GetStatus(path, args, out statuses);

		public bool GetProperty(SvnTarget target, string propertyName, out string value)
			=> this.svnClient.GetProperty(target, propertyName, out value);

		public bool SetProperty(string target, string propertyName, string value)
			=> this.svnClient.SetProperty(target, propertyName, value);

		public bool CheckOut(SvnUriTarget url, string path) => this.svnClient.CheckOut(url, path);

		public bool Export(SvnTarget from, string toPath, SvnExportArgs args)
			=> this.svnClient.Export(from, toPath, args);

		public bool Move(string sourcePath, string toPath) => this.svnClient.Move(sourcePath, toPath);

		public bool Add(string path) => this.svnClient.Add(path);

		public bool Add(string path, SvnDepth depth) => this.svnClient.Add(path, depth);

		public bool Delete(string path, SvnDeleteArgs args) => this.svnClient.Delete(path, args);

		public bool RemoteDelete(Uri uri, SvnDeleteArgs args) => this.svnClient.RemoteDelete(uri, args);

		public bool List(SvnTarget target, EventHandler<SvnListEventArgs> listHandler)
			=> this.svnClient.List(target, listHandler);

		public bool Revert(string path, SvnRevertArgs args) => this.svnClient.Revert(path, args);

		public bool GetAppliedMergeInfo(SvnTarget target, out SvnAppliedMergeInfo mergeInfo)
			=> this.svnClient.GetAppliedMergeInfo(target, out mergeInfo);

		public bool RemoteCopy(SvnTarget source, Uri toUri, SvnCopyArgs args)
			=> this.svnClient.RemoteCopy(source, toUri, args);

		public bool Upgrade(string path) => this.svnClient.Upgrade(path);

		public bool Write(SvnTarget target, Stream output) => this.svnClient.Write(target, output);

		public bool Update(string path, SvnUpdateArgs args) => this.svnClient.Update(path, args);

		public bool Commit(string path, SvnCommitArgs args, out SvnCommitResult result)
			=> this.svnClient.Commit(path, args, out result);

		public Uri GetUriFromWorkingCopy(string path) => this.svnClient.GetUriFromWorkingCopy(path);

		public bool Merge(string targetPath, SvnTarget source, SvnRevisionRange mergeRange, SvnMergeArgs args)
			=> this.svnClient.Merge(targetPath, source, mergeRange, args);

		public bool ReintegrationMerge(string targetPath, SvnTarget source, SvnReintegrationMergeArgs args)
			=> this.svnClient.ReintegrationMerge(targetPath, source, args);

		public bool Resolved(string path) => this.svnClient.Resolved(path);

		public bool CleanUp(string path) => this.svnClient.CleanUp(path);

		public bool GetDiffSummary(SvnTarget from, SvnTarget to, SvnDiffSummaryArgs args,
			out Collection<SvnDiffSummaryEventArgs> list)
			=> this.svnClient.GetDiffSummary(from, to, args, out list);

		/// <summary>
		/// Removes only the cached user name and password entries, not other kinds of cached
		/// authentication. The null-conditional call skips the deletion loop when GetCachedItems
		/// returns no collection.
		/// </summary>
		public void ClearCachedCredentials()
			=> this.svnClient.Authentication.GetCachedItems(SvnAuthenticationCacheType.UserNamePassword)
				?.ForEach(cacheItem => cacheItem.Delete());

		/// <summary>
		/// Disposing the adapter also disposes the wrapped client, so an SvnClient handed to the
		/// constructor should not be used elsewhere after this call.
		/// </summary>
		public void Dispose() => this.svnClient.Dispose();

		/// <summary>
		/// The only client every call goes through. It is set once in the constructor.
		/// </summary>
		private readonly SvnClient svnClient;
	}
}
