using System.Collections.Generic;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.TopBar;

/// <summary>
/// An extension that's able to add buttons to the app's top bar.
/// </summary>
public abstract class TopBarExtension : UIExtensionBase
{
    /// <summary>
    /// Each returned button carries its own Position, which is fixed at construction.
    /// </summary>
    public abstract IEnumerable<TopBarButtonViewModel> GetButtons();
}
