/*
 * Adds one item to the View menu whose action opens the marketplace pane by the extension name.
 * That name must equal SearchTab.Id for OpenPane to find the pane.
 */
using Eto.Forms;
using Zenranix.StudioPro.ExtensionsAPI.UI.Menu;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;
using Zenranix.Modeler.Marketplace.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Zenranix.Modeler.Marketplace
{
  [Export(typeof(MenuBarExtension))]
  public class MarketplaceMenuBar : MenuBarExtension
  {
    private readonly IDockingWindowService _dockingWindowService;

    [ImportingConstructor]
    public MarketplaceMenuBar(IDockingWindowService dockingWindowService)
    {
      _dockingWindowService = dockingWindowService;
    }

    public override IEnumerable<MenuViewModelBase> GetMenus()
    {
      // The accelerated form of the name is only the visible label. OpenPane below uses the plain
      // name, which is the pane Id.
      var searchMenu = new MenuItemViewModel(StringUtils.GetAcceleratedExtensionName(), ["&View"], "Maia");
      searchMenu.Action = () => _dockingWindowService.OpenPane(StringUtils.GetExtensionName());
      searchMenu.IsEnabled = true;

      yield return searchMenu;
    }
  }
}
