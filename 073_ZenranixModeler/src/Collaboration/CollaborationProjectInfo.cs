/*
 * Wraps a branches envelope from the repository service and answers which collaboration branch
 * names a project id has. Lookups go through the envelope's Projects dictionary, keyed by project
 * id. Empty wraps a default-constructed envelope.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Collaboration
{
    public class CollaborationProjectInfo
    {
        private readonly RepositoryBranchesEnvelope branchesEnvelope;

        public CollaborationProjectInfo(RepositoryBranchesEnvelope branchesEnvelope)
        {
            this.branchesEnvelope = branchesEnvelope;
        }

        public static readonly CollaborationProjectInfo Empty = new CollaborationProjectInfo(new RepositoryBranchesEnvelope());

        public IEnumerable<string> GetBranches(string sprintrProjectId)
        {
            if (string.IsNullOrEmpty(sprintrProjectId))
            {
                throw new ArgumentException("Value cannot be null or empty.", nameof(sprintrProjectId));
            }

            // A null Projects map and an unknown id both give an empty sequence. Only a null or
            // empty id throws.
            if (branchesEnvelope.Projects == null ||
                !branchesEnvelope.Projects.TryGetValue(sprintrProjectId, out var projectInfo))
            {
                return Enumerable.Empty<string>();
            }

            // Select is lazy, so branch names are read from the envelope only when the caller
            // enumerates them.
            return projectInfo.CollaborationBranches.Select(x => x.Name);
        }

        public bool ContainsBranch(string sprintrProjectId, string branchName)
        {
            // A null or empty id still throws ArgumentException. Names are compared with the
            // default case-sensitive string equality.
            return GetBranches(sprintrProjectId).Contains(branchName);
        }
    }
}
