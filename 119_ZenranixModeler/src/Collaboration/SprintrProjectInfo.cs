/*
 * Project information that lists its collaboration branches, each identified by name.
 */
using System.Collections.Generic;
using Zenranix.Common;

namespace Zenranix.Modeler.Collaboration
{
    public class SprintrProjectInfo
    {
        public IReadOnlyList<CollaborationBranchInfo> CollaborationBranches { get; }

        public SprintrProjectInfo(IReadOnlyList<CollaborationBranchInfo> collaborationBranches)
        {
            // A null list becomes an empty one, so CollaborationBranches is never null.
            CollaborationBranches = collaborationBranches ?? new List<CollaborationBranchInfo>();
        }
    }

    public class CollaborationBranchInfo
    {
        [UsedImplicitly]
        public string Name { get; set; }
    }
}
