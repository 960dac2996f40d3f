/*
 * Answers which collaboration branches a Sprintr project has, using a branches envelope given at
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Collaboration
{
	public class CollaborationProjectInfo
	{
		public static readonly CollaborationProjectInfo Empty = new CollaborationProjectInfo(new RepositoryBranchesEnvelope());
		private readonly RepositoryBranchesEnvelope branchesEnvelope;

		public CollaborationProjectInfo(RepositoryBranchesEnvelope branchesEnvelope)
		{
			this.branchesEnvelope = branchesEnvelope;
		}

		public IEnumerable<string> GetBranches(string sprintrProjectId)
		{
			// An empty id throws, while an unknown id or a missing project map gives an empty
			// sequence.
			if (string.IsNullOrEmpty(sprintrProjectId))
				throw new ArgumentException("Value cannot be null or empty.", nameof(sprintrProjectId));

			if (branchesEnvelope.Projects == null || !branchesEnvelope.Projects.TryGetValue(sprintrProjectId, out var project))
				return Enumerable.Empty<string>();

			// Names are selected lazily, so ContainsBranch stops at the first match.
			return project.CollaborationBranches.Select(x => x.Name);
		}

		public bool ContainsBranch(string sprintrProjectId, string branchName)
		{
			return GetBranches(sprintrProjectId).Contains(branchName);
		}
	}
}
