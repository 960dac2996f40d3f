/*
 * Builds the initial commit state for a project. It resolves the project's local checkout to find
 * its branch, then fills in the message, the branch full name and revision metadata. The metadata
 * records the modeler version, the branch name and one model change for each entry in the status
 * cache.
 */
namespace Zenranix.Modeler.VersionControl
{
	using System.Linq;
	using Zenranix.Common;
	using Zenranix.Modeler.Core;
	using Zenranix.Modeler.Main;
	using Zenranix.Modeler.Storage;
	using Zenranix.Modeler.Utility;
	using VersionControl.Branches;
	using VersionControl.Status;

	[Service]
	internal class CommitStateFactory : ICommitStateFactory
	{
		private readonly ILocalCheckoutFactory localCheckoutFactory;
		private readonly IStatusCacheManager statusCacheManager;
		private readonly IModelerVersionProvider modelerVersionProvider;
		private readonly IBranchLineManager branchLineManager;

		public CommitStateFactory(ILocalCheckoutFactory localCheckoutFactory, IStatusCacheManager statusCacheManager, IModelerVersionProvider modelerVersionProvider, IBranchLineManager branchLineManager)
		{
			this.localCheckoutFactory = localCheckoutFactory;
			this.statusCacheManager = statusCacheManager;
			this.modelerVersionProvider = modelerVersionProvider;
			this.branchLineManager = branchLineManager;
		}

		public CommitState Create(IProject project, string initialMessage)
		{
			Option<(IRemoteRepository, IRevLine)> uploadedRevisionInfo = this.localCheckoutFactory.TryCreate(project.FilePath);
			// A project path that does not resolve to a local checkout throws instead of returning
			// a partial state.
			if (!uploadedRevisionInfo.HasValue)
				throw new System.InvalidOperationException("Cannot create working copy");
			IRevLine branch = uploadedRevisionInfo.Value.Item2;

			return new CommitState()
			{
				Metadata = this.GetMetadata(branch),
				Message = initialMessage,
				BranchFullName = branch.FullName,
			};
		}

		private RevisionMetadata GetMetadata(IRevLine branch)
		{
			// Main-line commits record an empty branch name in the metadata; any other branch
			// records its short Name, while the state keeps the full name.
			string branchName = this.branchLineManager.IsMainLine(branch) ? string.Empty : branch.Name;
			RevisionMetadata metadata = new RevisionMetadata(this.modelerVersionProvider.GetVersionText(), branchName);
			// Each cached status item becomes a model change whose type is the qualified name
			// taken from its cached type's attribute.
			metadata.ModelChanges.AddRange(this.statusCacheManager.Cache.Items.Select(i => new ModelChange()
			{
				Status = i.Status.ToString(),
				UnitID = i.UnitID,
				UnitType = Zenranix.Modeler.Storage.Database.TypeCache.FindCachedType(i.UnitType).Attribute.QualifiedName,
				UnitName = i.UnitName,
				Module = i.ModuleName,
			}));
			return metadata;
		}
	}
}
