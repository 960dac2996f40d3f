using System;
using System.Collections.Generic;
using System.Linq;
using LibGit2Sharp;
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
	/// <summary>
	/// Lists branches either from a local clone, after fetching so remote branches are current, or
	/// straight from the remote when no project directory is given.
	/// </summary>
	[Service]
	internal class GitGetBranchesOperation : IGetBranchesOperation
	{
		private readonly IGitAuthenticationManager gitAuthenticationManager;
		private readonly IGitExceptionHandler gitExceptionHandler;
		private readonly IGitFetchAction gitFetchAction;
		private readonly IGitRemoteResolver gitRemoteResolver;

		private readonly IGitVersionControlSystem system;

		public GitGetBranchesOperation(IGitAuthenticationManager gitAuthenticationManager, IGitExceptionHandler gitExceptionHandler, IGitFetchAction gitFetchAction, IGitRemoteResolver gitRemoteResolver, IGitVersionControlSystem system)
		{
			this.system = system;
			this.gitAuthenticationManager = gitAuthenticationManager;
			this.gitExceptionHandler = gitExceptionHandler;
			this.gitFetchAction = gitFetchAction;
			this.gitRemoteResolver = gitRemoteResolver;
		}

		public Result<GetBranchesResult, VersionControlError> Execute(in GetBranchesRequest request)
		{
			try
			{
				// A local project directory takes precedence, and the remote URI is used only when
				// the request has none.
				if (request.ProjectDirectory.TryGetValue(out string localDirectory))
				{
					return GetBranchesLocally(localDirectory);
				}

				return GetBranchesRemotely(request.Repository.RemoteUri.ToString());
			}
			catch (LibGit2SharpException e)
			{
				return NewResult.Error(gitExceptionHandler.HandleException(e, "Failed to get branches from remote repository.", request.Repository.RemoteUri.ToString()));
			}
			catch (TeamServerRepositoryServiceException e)
			{
				return NewResult.Error<VersionControlError>(new TeamServerUnavailableError(e));
			}
		}

		[NotNull]
		private Result<GetBranchesResult, VersionControlError> GetBranchesLocally([NotNull]string localDirectory)
		{
			using (var repo = new Repository(localDirectory))
			{
				// Without an upstream there is no remote name to look up in ConvertLocalBranches,
				// so this is rejected up front.
				if (repo.Head.IsTracking is false)
				{
					return NewResult.Error<VersionControlError>(new NoRemoteTrackingBranchError("Failed to retrieve repo information. " + Resources.NoRemoteTrackingBranchError));
				}

				Result<GitFetchActionResult, VersionControlError> fetchResult = gitFetchAction.Execute(repo);

				if (ResultOkErrorUtil.IsError(fetchResult, out VersionControlError error))
				{
					return NewResult.Error(error);
				}

				List<Branch> fetchedBranches = fetchResult.OkValue.RemoteBranches;

				// An empty fetch yields an Ok result flagged false rather than an error.
				if (fetchedBranches.Any() is false)
				{
					return NewResult.Ok(new GetBranchesResult(false, Array.Empty<(IRevLine, DateTime)>()));
				}

				return ConvertLocalBranches(repo, fetchedBranches);
			}
		}

		[NotNull]
		private Result<GetBranchesResult, VersionControlError> ConvertLocalBranches(IRepository repo, List<Branch> fetchedBranches)
		{
			// The remote default branch is asked of the server each time, which costs one extra
			// network round trip per call.
			string remoteUrl = gitRemoteResolver.ResolveIfTemporaryUri(repo.Network.Remotes[repo.Head.RemoteName].Url);
			string defaultBranchRef = Repository.GetRemoteDefaultBranch(remoteUrl, gitAuthenticationManager.CreateCredentialsProvider(GitAuthenticationFlow.ReadOnlyAuthentication));

			var revLines = fetchedBranches.ConvertAll(branch =>
			{
				bool isDefault = branch.UpstreamBranchCanonicalName == defaultBranchRef;
				return ValueTuple.Create(
					GitBranchFactory.Create(branch.FriendlyName.Replace($"{repo.Head.RemoteName}/", string.Empty), isDefault),
					branch.Tip.Committer.When.LocalDateTime);
			});

			return NewResult.Ok(new GetBranchesResult(revLines.Any(), revLines));
		}

		[NotNull, ItemNotNull]
		private Result<GetBranchesResult, VersionControlError> GetBranchesRemotely([NotNull]string remoteUrl)
		{
			remoteUrl = gitRemoteResolver.ResolveIfTemporaryUri(remoteUrl);

			// Remote listing carries no commit data, so every branch gets DateTime.MinValue as its
			// date.
			var revLines = ListRemoteBranches(remoteUrl).ConvertAll(revLine => ValueTuple.Create(revLine, DateTime.MinValue));

			return NewResult.Ok(new GetBranchesResult(revLines.Any(), revLines));
		}

		[NotNull, ItemNotNull]
		private List<IRevLine> ListRemoteBranches([NotNull]string remoteUrl)
		{
			var references = Repository.ListRemoteReferences(remoteUrl, gitAuthenticationManager.CreateCredentialsProvider(GitAuthenticationFlow.ReadOnlyAuthentication)).ToList();

			if (references.Any() is false)
			{
				return new List<IRevLine>();
			}

			string defaultBranchRef = Repository.GetRemoteDefaultBranch(remoteUrl, gitAuthenticationManager.CreateCredentialsProvider(GitAuthenticationFlow.ReadOnlyAuthentication));

			return references
				.FindAll(@ref => @ref.CanonicalName.StartsWith("refs/heads/"))
				.ConvertAll(@ref =>
				{
					// Compared against the full canonical name, so defaultBranchRef is expected in
					// the "refs/heads/..." form.
					bool isDefault = @ref.CanonicalName == defaultBranchRef;
					return GitBranchFactory.Create(@ref.CanonicalName.Replace("refs/heads/", ""), isDefault);
				});
		}

		public (Type, Api.IVersionControlSystem) Signature => (typeof(IGetBranchesOperation), system);
	}
}
