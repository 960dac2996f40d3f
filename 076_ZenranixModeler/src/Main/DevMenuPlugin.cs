/*
 * Adds a top-level DEV menu to the main menu strip, but only when experimental features are
 * enabled. Its items are gathered, in order, from every registered dev menu provider. Static
 * helpers let providers build items from text and an action, from menu item view models
 * (recursively, with submenus and separators), or as check-on-click toggles.
 */
using Zenranix.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Plugins.Gui;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Zenranix.Modeler.Main
{
    [Service]
    public class DevMenuPlugin : GuiPluginBase
    {
        public const string NAME = "devMenu";

        private readonly IEnumerable<IDevMenuProvider> providers;

        public DevMenuPlugin([NotNull] IEnumerable<IDevMenuProvider> providers)
        {
            if (providers == null)
            {
                throw new ArgumentNullException(nameof(providers));
            }

            this.providers = providers;
        }

        public override void Init()
        {
        }

        public override void InitUI(MenuStrip menuStrip)
        {
            // Without experimental features no DEV menu is added and no provider's CreateItems is
            // called.
            if (!ModelerGui.Instance.IncludeExperimentalFeatures)
            {
                return;
            }

            var rootMenu = new ToolStripMenuItem("DEV")
            {
                Name = NAME
            };
            menuStrip.Items.Add(rootMenu);

            foreach (var provider in providers)
            {
                foreach (var item in provider.CreateItems())
                {
                    rootMenu.DropDownItems.Add(item);
                }
            }
        }

        public static ToolStripMenuItem CreateItem(string text, Keys shortcutKeys = Keys.None, Action onClick = null)
        {
            // A null onClick gives an item whose click does nothing.
            return new ToolStripMenuItem(text, null, (s, e) => onClick?.Invoke(), shortcutKeys);
        }

        /// <summary>
        /// The item of a menu item view model (the form of the newer menus' providers): its text and command, a submenu of its
        /// items, a separator for a separator.
        /// </summary>
        public static ToolStripItem CreateItem(IMenuItemViewModel viewModel)
        {
            if (viewModel is SeparatorMenuItemViewModel)
            {
                return new ToolStripSeparator();
            }

            // Submenu items are built by recursion through this same overload, and a null
            // MenuItems list gives an item with no children. The item's own click runs the command
            // if there is one.
            var item = CreateItem(viewModel.Text, onClick: () => viewModel.Command?.Execute());
            item.DropDownItems.AddRange((viewModel.MenuItems ?? Enumerable.Empty<IMenuItemViewModel>()).Select(CreateItem).ToArray());
            return item;
        }

        public static ToolStripMenuItem CreateToggleableItem(string text, Action<ToolStripMenuItem> onClick, bool initialValue = false)
        {
            // onClick receives the item itself, so the handler can read its Checked state.
            var item = new ToolStripMenuItem(text, null) { CheckOnClick = true, Checked = initialValue };
            item.Click += (s, e) => onClick(item);
            return item;
        }
    }
}
