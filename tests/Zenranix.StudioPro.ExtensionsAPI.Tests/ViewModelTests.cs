/*
 * Checks property-change behaviour of the tab and top-bar view models by recording every
 * PropertyChanged name through Changes. Setting an equal value twice raises one notification, and
 * blank titles are refused while the default title stays. An icon may be cleared to null, and a
 * top-bar tooltip changes without raising any event.
 */
using System.ComponentModel;
using Xunit;
using Zenranix.StudioPro.ExtensionsAPI.Drawing;
using Zenranix.StudioPro.ExtensionsAPI.UI.Tab;
using Zenranix.StudioPro.ExtensionsAPI.UI.TopBar;

namespace Zenranix.StudioPro.ExtensionsAPI.Tests;

public class ViewModelTests
{
    static List<string> Changes(INotifyPropertyChanged viewModel)
    {
        var changes = new List<string>();
        // The handler stays attached for the view model's lifetime, so the list keeps growing with
        // every later change.
        viewModel.PropertyChanged += (_, e) => changes.Add(e.PropertyName);
        return changes;
    }

    [Fact]
    public void PropertyChangeIsNotifiedOnceUnderThePropertyName()
    {
        var tab = new TabViewModel();
        var changes = Changes(tab);

        tab.Title = "Orders";
        tab.Title = "Orders";

        Assert.Equal(new[] { "Title" }, changes);
    }

    [Fact]
    public void NullOrEmptyIsRejectedUnlessThePropertyOptsOut()
    {
        var tab = new TabViewModel();

        Assert.Throws<ArgumentNullException>(() => tab.Title = "");
        Assert.Throws<ArgumentNullException>(() => tab.Title = null!);
        Assert.Equal("Extension tab", tab.Title);

        tab.Icon = new StudioProImage("icon.png");
        tab.Icon = null;
        Assert.Null(tab.Icon);
    }

    [Fact]
    public void TopBarTooltipChangesWithoutNotification()
    {
        var button = new TopBarButtonViewModel(new StudioProImage("icon.png"), 1);
        var changes = Changes(button);

        button.Tooltip = "Marketplace";
        button.IsVisible = false;

        Assert.Equal("Marketplace", button.Tooltip);
        Assert.Equal(new[] { "IsVisible" }, changes);
    }
}
