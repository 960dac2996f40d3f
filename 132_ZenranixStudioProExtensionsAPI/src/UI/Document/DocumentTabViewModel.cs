using Eto.Forms;
using System.Collections.ObjectModel;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.Document;

/// <summary>
/// The view model for document editor that can show any Eto control inside a tabbed window.
/// </summary>
public sealed class DocumentTabViewModel : DocumentTabViewModelBase
{
    // We need to  set the view on the Layout because we need a reference to the StackLayoutItems we start with since we only want to remove
    // items that have been added after the ones in the beginning
    public ObservableCollection<StackLayoutItem> Controls { get; } = [];
}
