/*
 * Menu helpers that find a menu item by a chain of display names, ignoring ampersand access-key
 * markers, and that build WinForms menu items from menu models. Models become tool-strip items
 * recursively, with submenus, action clicks and toggle states wired back to their models.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Controls.Menus;

namespace Zenranix.Modeler.Utility.Menus
{
    public static class MenuUtil
    {

        public static ToolStripMenuItem GetMenuWithPath(this MenuStrip menuStrip, params string[] menuDisplayNamePath)
        {
            return GetMenuWithPath(menuStrip.Items, menuDisplayNamePath);
        }

        public static ToolStripMenuItem GetMenuWithPath(this ToolStrip toolStrip, params string[] menuDisplayNamePath)
        {
            return GetMenuWithPath(toolStrip.Items, menuDisplayNamePath);
        }

        /// <summary>
        /// Walks one level per path entry. Each name is looked up among the current level's menu
        /// items, and then the search moves into that item's dropdown. For example, the path
        /// "File", "Open" matches "&amp;File" at the top and then "&amp;Open" beneath it. An empty
        /// path returns null, and any unmatched level throws with the full path in the message.
        /// </summary>
        private static ToolStripMenuItem GetMenuWithPath(IEnumerable itemCollection, IEnumerable<string> menuDisplayNamePath)
        {
            ToolStripMenuItem result = null;
            var itemSequence = itemCollection.OfType<ToolStripMenuItem>();
            var pathList = menuDisplayNamePath.ToList();
            foreach (var menuDisplayName in pathList)
            {
                // Only ToolStripMenuItem entries are considered, so separators are skipped, and
                // the first match wins if names repeat.
                result = itemSequence.FirstOrDefault(i => MatchesDisplayName(i.Text, menuDisplayName));
                if (result == null)
                {
                    throw new ArgumentException("No menu found with path [" + string.Join("/", pathList) + "]", nameof(menuDisplayNamePath));
                }
                itemSequence = result.DropDownItems.OfType<ToolStripMenuItem>();
            }
            return result;
        }

        private static bool MatchesDisplayName(string menuText, string displayName)
        {
            return FilterOutShortCutKeys(menuText).SequenceEqual(FilterOutShortCutKeys(displayName));
        }

        private static IEnumerable<char> FilterOutShortCutKeys(string text)
        {
            // Null text is treated as empty, so null and empty texts compare equal.
            return (text ?? "").Where(c => c != '&');
        }

        /// <summary>
        /// Create a strip menu not connected to any root object.
        /// </summary>
        public static ContextMenuStrip CreateContextMenu(IEnumerable<MenuItemModel> items)
        {
            var menuItems = items.ToList();
            // An empty model list yields null rather than an empty menu, so callers must check the
            // result before showing it.
            if (!menuItems.Any())
                return null;

            var contextMenu = new SingleUseContextMenuStrip();
            menuItems.ForEach(item => contextMenu.Items.Add(CreateToolStripItem(item)));
            return contextMenu;
        }

        public static ToolStripItem CreateToolStripItem(this MenuItemModel menuItemModel)
        {
            if (menuItemModel is SeparatorMenuItemModel separatorMenuItem)
            {
                // A separator with text becomes a labelled separator, and one without text becomes
                // a plain separator.
                return string.IsNullOrEmpty(separatorMenuItem.Text) ? (ToolStripItem)new ToolStripSeparator() : new TextToolStripSeparator(separatorMenuItem.Text);
            }

            var toolStripMenuItem = new ToolStripMenuItem
            {
                Text = menuItemModel.Text,
                Image = menuItemModel.LegacyIcon,
                Enabled = menuItemModel.Enabled,
                ShortcutKeys = menuItemModel.LegacyShortcut,
                ToolTipText = menuItemModel.ToolTip
            };
            switch (menuItemModel)
            {
                case SubMenuItemModel subMenuItemModel:
                    // Children are converted recursively through this same method, so nested
                    // submenus are built to any depth.
                    var children = subMenuItemModel.Children.Select(CreateToolStripItem).ToArray();
                    toolStripMenuItem.DropDownItems.AddRange(children);
                    break;
                case ActionMenuItemModel actionMenuItemModel:
                    toolStripMenuItem.Click += (s, e) => actionMenuItemModel.Action?.Invoke();
                    break;
                case ToggleMenuItemModel toggleMenuItemModel:
                    toolStripMenuItem.Checked = toggleMenuItemModel.Checked;
                    toolStripMenuItem.CheckOnClick = true;
                    // With CheckOnClick set, the item has already flipped its Checked state by the
                    // time Click fires, so the model takes the new value before the action
                    // receives it.
                    toolStripMenuItem.Click += (s, e) =>
                    {
                        toggleMenuItemModel.Checked = toolStripMenuItem.Checked;
                        toggleMenuItemModel.Action?.Invoke(toggleMenuItemModel.Checked);
                    };
                    break;
            }
            return toolStripMenuItem;
        }
    }
}
