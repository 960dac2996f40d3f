using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.Api.Branches;

namespace Zenranix.Modeler.ProtectedModules.Solutions.Upgrade.VendorBranch;

/// <summary>
/// The release branch of a packaged solution app in the project's Git repository.
/// </summary>
public interface IVendorBranchManager
{
    bool VendorBranchExists { get; }

    bool Create(IProject? currentProject);

    Result<string> CheckoutVendorBranch();

    Result PushVendorBranch(VendorCheckoutProjectInfo projectInfo, string message, IProgressInfo info);

    bool IsOnVendorBranch();

    ILocalGitBranch GetVendorBranch(string projectDirectory);
}
