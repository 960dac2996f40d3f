/*
 * Adds one top bar button with the marketplace icon. Clicking it opens the marketplace pane, using
 * the extension name as both tooltip and pane Id.
 */
using Zenranix.Modeler.Marketplace.Utils;
using Zenranix.StudioPro.ExtensionsAPI.Drawing;
using Zenranix.StudioPro.ExtensionsAPI.Services;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;
using Zenranix.StudioPro.ExtensionsAPI.UI.TopBar;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Zenranix.Modeler.Marketplace
{
  [Export(typeof(TopBarExtension))]
  public class MarketplaceMenuButton : TopBarExtension
  {
    private readonly IExtensionFileService _extensionFileService;
    private readonly IDockingWindowService _dockingWindowService;

    [ImportingConstructor]
    public MarketplaceMenuButton(IExtensionFileService extensionFileService, IDockingWindowService dockingWindowService)
    {
      _extensionFileService = extensionFileService;
      _dockingWindowService = dockingWindowService;
    }

    public override IEnumerable<TopBarButtonViewModel> GetButtons()
    {
      // The icon path is resolved on every GetButtons call, from the same Icons folder that
      // ContentServer serves.
      var image = new StudioProImage(_extensionFileService.ResolvePath(new[] { "Resources", "WebContent", "Icons", "Marketplace.png" }));
      // The tooltip doubles as the pane Id passed to OpenPane, so it must stay equal to
      // SearchTab.Id.
      var tip = StringUtils.GetExtensionName(); 
      yield return new TopBarButtonViewModel(image, 4)
      {
        Tooltip = tip,
        Action = () => _dockingWindowService.OpenPane(tip)
      };
  }
  }
}
