/*
 * Picks which revision of a branch to use and rejects it when the modeler version recorded in that
 * revision fails the version check. Execute calls DoCheckVersion and returns an Ok result with its
 * revision. DoCheckVersion reports problems by throwing, and Execute turns any
 * VersionControlException into an error through the exception handler. DoCheckVersion reads one or
 * two history entries from the connector, passing the requested revision as lastFetchedRevision.
 */
using System;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Properties;
using Zenranix.Modeler.VersionControl.Svn;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.Operations.Svn
{
	/// <summary>
	/// Operation to check the revision to use for pulling upstream changes or initializing a local repository. The revision is also checked
	/// to be compatible with this version.
	/// </summary>
	[Service]
	internal class SvnCheckVersionOperation : ICheckVersionOperation
	{
		private readonly ISvnConnector svnConnector;
		private readonly IModelerVersionProvider modelerVersionProvider;
		private readonly ISvnExceptionHandler svnExceptionHandler;

		public SvnCheckVersionOperation(ISvnConnector svnConnector, IModelerVersionProvider modelerVersionProvider, ISvnExceptionHandler svnExceptionHandler)
		{
			this.svnConnector = svnConnector;
			this.modelerVersionProvider = modelerVersionProvider;
			this.svnExceptionHandler = svnExceptionHandler;
		}

		public (Type, VersionControlSystem) Signature => (typeof(ICheckVersionOperation), VersionControlSystem.Svn);

		public Result<Revision, VersionControlError> Execute(VersionCheckRequest request)
		{
			try
			{
				// Only VersionControlException is caught here, so any other exception type reaches
				// the caller.
				return NewResult.Ok(DoCheckVersion(request));
			}
			catch (VersionControlException e)
			{
				return NewResult.Error(svnExceptionHandler.ConvertToVersionControlError(e));
			}
		}

		private Revision DoCheckVersion(VersionCheckRequest request)
		{
			// With SkipMergeCommit set, two entries are fetched and the second is used, which
			// skips the first; otherwise a single entry is fetched.
			var checkAtRevisionInfo = svnConnector.GetCommitHistory(request.RemoteRepository, request.Branch, revisionCount: request.SkipMergeCommit ? 2 : 1, lastFetchedRevision: request.Revision);

			// A short history gives null here instead of a fallback, for example one entry when
			// two were asked for. A null then throws below.
			var checkAtRevision = request.SkipMergeCommit ? (checkAtRevisionInfo.Count == 2 ? checkAtRevisionInfo[1] : null) : (checkAtRevisionInfo.Count == 1 ? checkAtRevisionInfo[0] : null);
			if (checkAtRevision == null)
			{
				throw new VersionControlUpdateException(string.Format(Properties.Resources.UnableRetrieveHistoryError, request.RevisionDescription));
			}

			// A revision without a recorded modeler version skips the compatibility check and is
			// accepted as it is.
			if (checkAtRevision.Metadata.HasModelerVersion)
			{
				var projectVersion = checkAtRevision.Metadata.ModelerVersion;
				var versionCheck = modelerVersionProvider.CheckProjectVersion(projectVersion);
				// The exception carries the project version as a value as well as inside its
				// message.
				if (versionCheck.Failed)
				{
					throw new UnsupportedVersionException(
						string.Format(Resources.DifferentVersionInRevisionError, request.RevisionDescription, projectVersion), projectVersion);
				}
			}

			return checkAtRevision.Revision;
		}
	}
}
