/*
 * An expander whose header colors and border thickness are stored in its platform handler. A
 * primary click on the header toggles it, and an alternate click offers a context menu. The menu
 * entries come from the DataContext when it provides them, and the menu builder turns them into
 * menu items on a menu assigned to the expander.
 */
using Eto.Drawing;
using Eto;
using Eto.Forms;
using Zenranix.Modeler.Controls.Labels;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Theming;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Controls.Containers
{
    [Handler(typeof(IFlatExpanderHandler))]
    public class FlatExpander : Expander
    {
        public interface IFlatExpanderHandler
        {
            Padding HeaderBorderThickness { get; set; }
            Color HeaderActiveBorderColor { get; set; }
            Color ContentBackgroundColor { get; set; }
            Color HeaderBackgroundColor { get; set; }
            Color HeaderHoverBorderColor { get; set; }
            Color HeaderBorderColor { get; set; }
        }

        private IFlatExpanderHandler Handler => (IFlatExpanderHandler)base.Handler;

        public Color HeaderActiveBorderColor { get => Handler.HeaderActiveBorderColor; set => Handler.HeaderActiveBorderColor = value; }

        public Color ContentBackgroundColor { get => Handler.ContentBackgroundColor; set => Handler.ContentBackgroundColor = value; }

        public Color HeaderBackgroundColor { get => Handler.HeaderBackgroundColor; set => Handler.HeaderBackgroundColor = value; }

        public Padding HeaderBorderThickness { get => Handler.HeaderBorderThickness; set => Handler.HeaderBorderThickness = value; }

        public Color HeaderHoverBorderColor { get => Handler.HeaderHoverBorderColor; set => Handler.HeaderHoverBorderColor = value; }

        public Color HeaderBorderColor { get => Handler.HeaderBorderColor; set => Handler.HeaderBorderColor = value; }

        public FlatExpander()
        {
            // The mouse handler is attached at load completion, so only the Header present at that
            // point receives it.
            LoadComplete += (s, e) =>
            {
                this.Header.MouseUp += OnMouseUp;
            };
        }

        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            // Buttons is compared exactly, so a press with both buttons down neither toggles nor
            // opens a menu.
            if (e.Buttons == MouseButtons.Primary)
            {
                Expanded = !Expanded;
            }
            else if (e.Buttons == MouseButtons.Alternate)
            {
                ShowHeaderContextMenu();
            }
        }

        private void ShowHeaderContextMenu()
        {
            if (!(DataContext is IContextMenuItemsProvider contextMenuItemsProvider))
                return;

            List<MenuItemModel> contextMenuItems = new List<MenuItemModel>();

            contextMenuItemsProvider.CollectMenuItems(contextMenuItems);

            // An empty list leaves any existing context menu unchanged.
            if (!contextMenuItems.Any())
                return;

            // A fresh menu is built on every alternate click, so it reflects the provider's items
            // at that moment.
            var contextMenu = new ContextMenu();

            MenuItemBuilder.CollectMenuItems(contextMenu.Items, contextMenuItems);

            ContextMenu = contextMenu;
        }
    }
}
