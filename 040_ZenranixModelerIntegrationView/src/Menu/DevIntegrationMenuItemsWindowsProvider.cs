/*
 * Adds an "Integration" submenu to the Windows Forms developer menu. Each entry forwards to the
 * shared developer integration menu provider, so this menu and the cross-platform one run the same
 * actions.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View.Menu
{
    [Service]
    internal class DevIntegrationMenuItemsWindowsProvider : IDevMenuProvider
    {
        private readonly IDevIntegrationMenuProvider devIntegrationMenuProvider;

        public DevIntegrationMenuItemsWindowsProvider(IDevIntegrationMenuProvider devIntegrationMenuProvider)
        {
            this.devIntegrationMenuProvider = devIntegrationMenuProvider;
        }

        public IEnumerable<ToolStripItem> CreateItems()
        {
            // ToArray builds both child items before the parent item is created, because the
            // parent needs them as an array.
            yield return new ToolStripMenuItem("Integration", null, CreateSubItems().ToArray());
        }

        private IEnumerable<ToolStripItem> CreateSubItems()
        {
            // Keys.None gives these developer entries no keyboard shortcut.
            yield return DevMenuPlugin.CreateItem("Show web services documentation page", Keys.None, devIntegrationMenuProvider.OpenWebServicesDocumentation);
            yield return DevMenuPlugin.CreateItem("DataHubServiceDropDown with UIFramework", Keys.None, devIntegrationMenuProvider.OpenDataHubServiceDropDown);
        }
    }
}
