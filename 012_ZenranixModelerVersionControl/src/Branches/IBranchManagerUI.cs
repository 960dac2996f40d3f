/*
 * Opens the branch manager for an optional project and returns the chosen remote repository and
 * branch when one is picked.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.VersionControl.Branches
{
    public interface IBranchManagerUI
    {
        Option<(VersionControl.Api.IRemoteRepository Repository, IRevLine Branch)> OpenBranchManager(Option<IProject> projectOption);
    }
}
