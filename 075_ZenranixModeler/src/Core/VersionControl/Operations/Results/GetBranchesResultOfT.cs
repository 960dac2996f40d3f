/*
 * Branch listing for any Git branch type, together with an app-initialized flag.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.VersionControl.Api.Branches;

namespace Zenranix.Modeler.Core.VersionControl.Operations.Results
{
    public class GetBranchesResult<T> where T : IGitBranch
    {
        public GetBranchesResult(bool isAppInitialized, IReadOnlyList<T> branches)
        {
            IsAppInitialized = isAppInitialized;
            // Branches are sorted by Name with the default string comparer and copied into a new
            // list. A null list throws at this point.
            Branches = branches.OrderBy(branch => branch.Name).ToList();
        }

        public IReadOnlyList<T> Branches { get; }
        public bool IsAppInitialized { get; }
    }
}
