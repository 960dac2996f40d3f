using Eto.Forms;
using System.Collections.ObjectModel;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.Tab;

/// <summary>
/// Controls starts empty; the host keeps the initial StackLayoutItems so it can tell them apart
/// from items added later.
/// </summary>
public sealed class TabViewModel : TabViewModelBase
{
    // We need to set the view on the Layout because we need a reference to the StackLayoutItems we start with since we only want to remove
    // items that have been added after the ones in the beginning
    public ObservableCollection<StackLayoutItem> Controls { get; } = [];
}
