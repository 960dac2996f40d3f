using Eto.Forms;
using System.Collections.ObjectModel;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.DockablePane;

/// <summary>
/// Controls starts empty; the host keeps the original layout items so that only items added
/// afterwards are removed.
/// </summary>
public sealed class DockablePaneViewModel : DockablePaneViewModelBase
{
    // We need to  set the view on the Layout because we need a reference to the StackLayoutItems we start with since we only want to remove
    // items that have been added after the ones in the beginning
    public ObservableCollection<StackLayoutItem> Controls { get; } = [];
}
