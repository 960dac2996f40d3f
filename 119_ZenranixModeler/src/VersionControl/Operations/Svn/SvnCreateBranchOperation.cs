/*
 * Creates an SVN branch line with a server-side copy of the source URI, at the requested commit's
 * revision, to the new branch's URI. The branch line manager first creates the branch line, and
 * SvnUtil places it under the remote repository. The copy carries a log message plus fresh
 * metadata. The request has to be a CreateSvnBranchRequest; any other type throws
 * ArgumentException instead of returning an error result.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Svn;
using SharpSvn;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Operations.Svn
{
	/// <summary>
	/// Implementation of the operation to create new branches for SVN projects.
	/// </summary>
	[Service]
	internal class SvnCreateBranchOperation : ICreateBranchOperation
	{
		private readonly ISvnClientFactory svnClientFactory;
		private readonly ISvnExceptionHandler svnExceptionHandler;
		private readonly IBranchLineManager branchLineManager;

		public SvnCreateBranchOperation(ISvnClientFactory svnClientFactory, ISvnExceptionHandler svnExceptionHandler, IBranchLineManager branchLineManager)
		{
			this.svnClientFactory = svnClientFactory;
			this.svnExceptionHandler = svnExceptionHandler;
			this.branchLineManager = branchLineManager;
		}

		public (Type, VersionControlSystem) Signature => (typeof(ICreateBranchOperation), VersionControlSystem.Svn);

		public Result<CreateBranchResult, VersionControlError> Execute(ICreateBranchRequest createBranchRequest)
		{
			// This type check runs outside the try, so the ArgumentException reaches the caller
			// unconverted.
			if (createBranchRequest is not CreateSvnBranchRequest svnCreateBranchRequest)
			{
				throw new ArgumentException("This operation can only create branches for a Svn project.");
			}

			try
			{
				/*
				 * Create a new branchline.
				 */
				var newBranch = branchLineManager.CreateBranchRevLine(svnCreateBranchRequest.NewBranchName);

				// Perform the branchline creation.
				var destinationUri = SvnUtil.GetBranchUri(svnCreateBranchRequest.RemoteRepository, newBranch);

				// Revision pins the copy source to the requested commit. The log message names the
				// new branch, that commit's revision and the source description.
				var copyArgs = new SvnCopyArgs
				{
					Revision = svnCreateBranchRequest.Commit.Revision.ToSvnRevision(),
					LogMessage = string.Format("{0} '{1}' from revision {2} of {3}.",
						"Created branch line",
						svnCreateBranchRequest.NewBranchName,
						svnCreateBranchRequest.Commit.Revision,
						svnCreateBranchRequest.SourceDescription),
				};
				// The new metadata keeps the source commit's modeler version but records the new
				// branch name.
				var newMetadata = new RevisionMetadata(svnCreateBranchRequest.Commit.Metadata.ModelerVersion, svnCreateBranchRequest.NewBranchName);
				copyArgs.LogProperties.Add("mx:metadata", newMetadata.ToJson());
				// The client is built from the source URI, and the copy runs inside the repository
				// with no working copy involved.
				using (var client = svnClientFactory.CreateClientFromUri(svnCreateBranchRequest.SourceUri))
				{
					client.RemoteCopy(SvnTarget.FromUri(svnCreateBranchRequest.SourceUri),
						destinationUri, copyArgs);
				}
				// The result carries the branch line object created before the copy.
				return NewResult.Ok(new CreateBranchResult(newBranch));
			}
			catch (SvnException e)
			{
				// Only SvnException is converted here, and the message is fixed text instead of a
				// resource.
				return NewResult.Error(svnExceptionHandler.ConvertToVersionControlError(e, "An error occurred while creating the branch line."));
			}
		}
	}
}
