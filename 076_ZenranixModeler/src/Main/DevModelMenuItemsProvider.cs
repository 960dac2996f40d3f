/*
 * Contributes a single "Model" submenu to the DEV menu. Its items come from CreateSubItems and are
 * built each time the returned sequence is enumerated.
 */
using Zenranix.Modeler.Core.View.Menus.DevMenu;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Zenranix.Modeler.Main
{
    [Service]
    internal partial class DevModelMenuItemsProvider : IDevMenuProvider
    {
        private readonly IDevModelMenuProvider devModelMenuProvider;

        public DevModelMenuItemsProvider(IDevModelMenuProvider devModelMenuProvider)
        {
            this.devModelMenuProvider = devModelMenuProvider;
        }

        public IEnumerable<ToolStripItem> CreateItems()
        {
            yield return new ToolStripMenuItem("Model", null, CreateSubItems().ToArray());
        }
    }
}
