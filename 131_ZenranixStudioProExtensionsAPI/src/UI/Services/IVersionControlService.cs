using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.VersionControl;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.Services;

/// <summary>
/// Provides access to info related to version control. Note that the app has to be under version control.
/// Use IsProjectVersionControlled to check this.
/// </summary>
public interface IVersionControlService
{
    /// <summary>
    /// Returns the current branch or null if the app is not version controlled.
    /// </summary>
    IBranch? GetCurrentBranch(IModel app);

    /// <summary>
    /// Returns the head commit of the given branch or null if the app is not version controlled or the given branch is null
    /// </summary>
    ICommit? GetHeadCommit(IModel app, IBranch? branch);

    /// <summary>
    /// Determines whether the project at the app specified dir is version controlled.
    /// </summary>
    bool IsProjectVersionControlled(IModel app);
}
