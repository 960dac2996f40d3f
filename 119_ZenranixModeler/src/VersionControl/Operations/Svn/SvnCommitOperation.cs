/*
 * Commits everything under a project directory to its SVN repository and returns the revision that
 * results. The request's revision metadata is serialized to JSON and stored as a revision property
 * on the commit. SharpSvn failures become VersionControlError results. An out-of-date repository
 * gets its own message, and every other SvnException gets a generic one.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Extensions;
using Zenranix.Modeler.VersionControl.Svn;
using SharpSvn;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.Operations.Svn
{
	/// <summary>
	/// Implementation of the commit operation for SVN repositories.
	/// </summary>
	[Service]
	internal class SvnCommitOperation : ICommitOperation
	{
		private readonly ISvnClientFactory svnClientFactory;
		private readonly ISvnExceptionHandler svnExceptionHandler;

		public SvnCommitOperation(ISvnClientFactory svnClientFactory, ISvnExceptionHandler svnExceptionHandler)
		{
			this.svnClientFactory = svnClientFactory;
			this.svnExceptionHandler = svnExceptionHandler;
		}

		public (Type, VersionControlSystem) Signature => (typeof(ICommitOperation), VersionControlSystem.Svn);

		public Result<Revision, VersionControlError> Execute(CommitRequest request)
		{
			try
			{
				// The client is disposed when the block ends, including when an exception leaves
				// it.
				using (var client = svnClientFactory.CreateClientFromPath(request.ProjectDirectory))
				{
					// Infinity depth includes every file and subdirectory below the project
					// directory.
					var commitArgs = new SvnCommitArgs()
						{LogMessage = request.CommitMessage, Depth = SvnDepth.Infinity};
					// SvnCreateBranchOperation stores its branch metadata under the same property
					// name.
					commitArgs.LogProperties.Add("mx:metadata", request.RevisionMetadata.ToJson());

					client.Commit(request.ProjectDirectory, commitArgs, out var result);

					// A null result means no new revision was created.
					if (result == null)
					{
						// Nothing was committed; report the working copy's current revision.
						client.GetInfo(new SvnPathTarget(request.ProjectDirectory), out var info);
						// The revision of the working copy root is then returned instead.
						return NewResult.Ok(Revision.Num(info.Revision));
					}

					return NewResult.Ok(Revision.Num(result.Revision));
				}
			}
			catch (SvnFileSystemOutOfDateException e)
			{
				return NewResult.Error(svnExceptionHandler.ConvertToVersionControlError(e, Resources.CommitToRepositoryFileSystemOutOfDateError));
			}
			catch (SvnException e)
			{
				return NewResult.Error(svnExceptionHandler.ConvertToVersionControlError(e, Resources.CommitToRepositoryGenericSvnError));
			}
		}
	}
}
