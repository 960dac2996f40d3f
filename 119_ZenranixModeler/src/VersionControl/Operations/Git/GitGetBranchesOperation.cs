/*
 * Lists the branches of a Git repository, either from a local clone or straight from a remote URL.
 * When the request carries a project directory, Execute fetches first and turns the fetched remote
 * branches into revision lines paired with their last-change time. Otherwise it asks the
 * repository service to list the remote's branches by URL, and those carry no timestamps. Both
 * paths pass any error through unchanged and report whether any branch was found alongside the
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Actions;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Git;
using Zenranix.Modeler.VersionControl.Properties;
using Zenranix.Modeler.VersionControl.TeamServer;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{
	[Service]
	internal class GitGetBranchesOperation : IGetBranchesOperation
	{
		private readonly IGitFetchAction gitFetchAction;
		private readonly IGitRepositoryService gitRepositoryService;

		private readonly IGitVersionControlSystem system;

		public GitGetBranchesOperation(IGitFetchAction gitFetchAction, IGitRepositoryService gitRepositoryService, IGitVersionControlSystem system)
		{
			this.system = system;
			this.gitFetchAction = gitFetchAction;
			this.gitRepositoryService = gitRepositoryService;
		}

		/// <summary>
		/// A local directory takes precedence; the repository's remote URI is only read when the
		/// request has no project directory.
		/// </summary>
		public Result<GetBranchesResult, VersionControlError> Execute(in GetBranchesRequest request)
		{
			if (request.ProjectDirectory.TryGetValue(out string localDirectory))
			{
				return GetBranchesLocally(localDirectory);
			}

			return GetBranchesRemotely(request.Repository.RemoteUri.ToString());
		}

		[NotNull]
		private Result<GetBranchesResult, VersionControlError> GetBranchesLocally([NotNull]string localDirectory)
		{
			// The fetch refuses a head without an upstream (NoRemoteTrackingBranchError), so the
			// remote branches it gives are current.
			Result<GitFetchActionResult, VersionControlError> fetchResult = gitFetchAction.Execute(localDirectory);

			if (ResultOkErrorUtil.IsError(fetchResult, out VersionControlError error))
			{
				return NewResult.Error(error);
			}

			// Each branch is cast to IRevLine and paired with its last-change date, taken from an
			// optional value through ValueOrDefault.
			var revLines = fetchResult.OkValue.RemoteBranches
				.Select(branch => ValueTuple.Create((IRevLine)branch, branch.LastChanged.ValueOrDefault()))
				.ToList();

			// The flag is simply whether the list is non-empty, so a repository with no remote
			// branches is still an Ok result, with false and an empty list.
			return NewResult.Ok(new GetBranchesResult(revLines.Any(), revLines));
		}

		[NotNull, ItemNotNull]
		private Result<GetBranchesResult, VersionControlError> GetBranchesRemotely([NotNull]string remoteUrl)
		{
			var remoteBranches = gitRepositoryService.ListRemoteBranches(remoteUrl);
			if (remoteBranches.IsError(out VersionControlError error))
			{
				return NewResult.Error(error);
			}

			// The remote listing gives no dates, so every branch is paired with DateTime.MinValue.
			var revLines = remoteBranches.OkValue.ConvertAll(branch => ValueTuple.Create((IRevLine)branch, DateTime.MinValue));

			return NewResult.Ok(new GetBranchesResult(revLines.Any(), revLines));
		}

		/// <summary>
		/// Signature ties this operation to the injected Git system instance rather than to a fixed
		/// enum value.
		/// </summary>
		public (Type, Api.IVersionControlSystem) Signature => (typeof(IGetBranchesOperation), system);
	}
}
