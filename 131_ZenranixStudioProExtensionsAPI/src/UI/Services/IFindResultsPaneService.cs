using Zenranix.StudioPro.ExtensionsAPI.Model;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.Services;

/// <summary>
/// High-level operations on the find results pane, i.e. find usages.
/// </summary>
public interface IFindResultsPaneService
{
    /// <summary>
    /// Opens the find results pane listing the usages of the given structure.
    /// </summary>
    void ShowUsagesOf(IReferableStructure referableStructure);
}
