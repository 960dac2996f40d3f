/*
 * Wraps a read-only map of keyed project information, each entry listing collaboration branches.
 */
using System.Collections.Generic;
using Zenranix.Common;

namespace Zenranix.Modeler.Collaboration
{
    public class RepositoryBranchesEnvelope
    {
        [UsedImplicitly]
        public IReadOnlyDictionary<string, SprintrProjectInfo> Projects { get; set; }
    }
}
