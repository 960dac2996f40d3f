/*
 * Shape of the collaboration-branches response: a map from project ID to that project's branch
 * list, each branch known by name.
 */
namespace Zenranix.Modeler.Collaboration
{
	using System.Collections.Generic;
	using Zenranix.Common;

	public class RepositoryBranchesEnvelope
	{
		[UsedImplicitly]
		public IReadOnlyDictionary<string, SprintrProjectInfo> Projects { get; set; }
	}

	public class SprintrProjectInfo
	{
		public SprintrProjectInfo(IReadOnlyList<CollaborationBranchInfo> collaborationBranches)
		{
			// A null list becomes an empty one, so CollaborationBranches is never null.
			this.CollaborationBranches = collaborationBranches ?? new List<CollaborationBranchInfo>();
		}

		public IReadOnlyList<CollaborationBranchInfo> CollaborationBranches { get; }
	}

	public class CollaborationBranchInfo
	{
		[UsedImplicitly]
		public string Name { get; set; }
	}
}
