/*
 * Deletes an SVN branch directly in the repository by removing its URI with the request's log
 * message, without a working copy. On success it returns an empty Ok result. An SvnException
 * becomes an error whose message names the branch.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Properties;
using Zenranix.Modeler.VersionControl.Svn;
using SharpSvn;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Operations.Svn
{
	/// <summary>
	/// Implementation of the operation to delete branches for SVN projects.
	/// </summary>
	[Service]
	internal class SvnDeleteBranchOperation : IDeleteBranchOperation
	{
		private readonly ISvnClientFactory svnClientFactory;
		private readonly ISvnExceptionHandler svnExceptionHandler;

		public SvnDeleteBranchOperation(ISvnClientFactory svnClientFactory, ISvnExceptionHandler svnExceptionHandler)
		{
			this.svnClientFactory = svnClientFactory;
			this.svnExceptionHandler = svnExceptionHandler;
		}

		public (Type, VersionControlSystem) Signature => (typeof(IDeleteBranchOperation), VersionControlSystem.Svn);

		public Result<Nothing, VersionControlError> Execute(DeleteBranchRequest deleteBranchRequest)
		{
			// The URI is computed before the try block, so an exception thrown here is not
			// converted into an error result.
			var branchUri = SvnUtil.GetBranchUri(deleteBranchRequest.RemoteRepository, deleteBranchRequest.Branch);
			try
			{
				var deleteArgs = new SvnDeleteArgs()
				{
					LogMessage = deleteBranchRequest.LogMessage,
				};
				// The client is created for the branch URI itself and disposed after the delete.
				using (var client = svnClientFactory.CreateClientFromUri(branchUri))
				{
					client.RemoteDelete(branchUri, deleteArgs);
				}
				return NewResult.Ok();
			}
			catch (SvnException e)
			{
				// The resource format string receives the branch name as its argument.
				var message = string.Format(Resources.FailedToDeleteBranchError, deleteBranchRequest.Branch.Name);
				return NewResult.Error(svnExceptionHandler.ConvertToVersionControlError(e, message));
			}
		}
	}
}
