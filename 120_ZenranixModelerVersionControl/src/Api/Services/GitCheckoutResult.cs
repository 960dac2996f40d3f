/*
 * Holds the checked-out working branch. Both the parameterless constructor and the default value
 * leave Branch null.
 */
using Zenranix.Modeler.VersionControl.Api.Branches;

namespace Zenranix.Modeler.VersionControl.Api.Services
{
    public struct GitCheckoutResult
    {
        public GitCheckoutResult()
        {
            Branch = null;
        }

        public GitCheckoutResult(IWorkingGitBranch branch)
        {
            Branch = branch;
        }

        public IWorkingGitBranch Branch { get; }
    }
}
