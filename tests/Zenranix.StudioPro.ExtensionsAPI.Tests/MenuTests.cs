/*
 * Checks the argument rules of the menu view models. Captions must be non-empty, a parent menu
 * needs at least one child, and menu-bar paths and placement anchors must not be blank. Only
 * nested submenus accept being disabled. Captions go through the shared echo provider, which is
 * why this class joins the localization collection.
 */
using Xunit;
using Zenranix.StudioPro.ExtensionsAPI.Localization;
using Zenranix.StudioPro.ExtensionsAPI.UI.Menu;

namespace Zenranix.StudioPro.ExtensionsAPI.Tests;

[Collection(LocalizationCollection.Name)]
public class MenuTests
{
    public MenuTests() => LocalizationCollection.UseEchoProvider();

    [Fact]
    public void SimpleMenuNeedsCaptionAndAtLeastOneSubmenu()
    {
        var items = new List<MenuViewModel> { new("Open", () => { }) };
        var parent = new MenuViewModel("Tools", items);
        // The caller's list is cleared after construction, yet the test still expects one child,
        // so the parent must not read through to the list it was given.
        items.Clear();

        Assert.Single(parent.SubMenus);
        Assert.Null(parent.MenuAction);
        Assert.Throws<ArgumentNullException>(() => new MenuViewModel("", () => { }));
        Assert.Throws<InvalidOperationException>(() => new MenuViewModel("Tools", Array.Empty<MenuViewModel>()));
    }

    [Fact]
    public void MenuBarItemPlacementIsValidated()
    {
        Assert.Throws<ArgumentNullException>(() => new MenuItemViewModel("", ["View"]));
        Assert.Throws<ArgumentNullException>(() => new MenuItemViewModel("Marketplace", ["View", " "]));
        Assert.Throws<ArgumentException>(() => new MenuItemViewModel("Marketplace", ["View"], placeAfter: " "));

        var item = new MenuItemViewModel("Marketplace", ["View"], placeAfter: "Toolbox");
        // PlaceAfter is localized like a caption, so the echo provider turns "Toolbox" into
        // "TOOLBOX".
        Assert.Equal("TOOLBOX", item.PlaceAfter!.Value.LocalizedString);
    }

    [Fact]
    public void OnlyNestedMenusCanBeDisabled()
    {
        var nested = new SubMenuViewModel("Extensions", ["View"]);
        nested.IsEnabled = false;
        Assert.False(nested.IsEnabled);

        // Without PlaceUnder (e.g. a context menu item) the item is top-level.
        var topLevel = new MenuItemViewModel("Go to entity");
        Assert.Empty(topLevel.PlaceUnder);
        Assert.Throws<NotSupportedException>(() => topLevel.IsEnabled = false);
        topLevel.IsEnabled = true;
    }
}
