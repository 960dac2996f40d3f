/*
 * Turns a button view model into a menu button. Labels get a trailing arrow, and the button is
 * enabled by its own flag plus a non-empty item collection rather than by a command.
 */
using System.Collections.Generic;
using System.Linq;
using Eto.Drawing;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Controls.ToolBar.ViewModels
{
    public class MenuViewModel : ButtonViewModel
    {
        private ICollection<MenuItemModel> menuItems;

        public override LocalizableString Label
        {
            get => label;
            set => SetField(ref label, LabelWithArrow(value));
        }
        
        private static LocalizableString LabelWithArrow(LocalizableString? value)
        {
            // Null or empty gives an empty label with no arrow, while "Tools" becomes "Tools ▾".
            return value == null || value.Value.IsEmpty
                ? LocalizableString.Empty
                : value.Value.Concat(" ▾");
        }

        public ICollection<MenuItemModel> MenuItems
        {
            get => menuItems;
            set
            {
                if (SetField(ref menuItems, value))
                    OnPropertyChanged(nameof(Enabled));
            }
        }

        public override bool Enabled
        {
            // Reads the raw flag, not base.Enabled, so a menu without a command can still be
            // enabled.
            get => enabled && MenuItems != null && MenuItems.Any();
            set => base.Enabled = value;
        }

        /// <summary>
        /// The arrow is added here because the base constructor writes the label field directly,
        /// bypassing the override.
        /// </summary>
        public MenuViewModel(Image icon, LocalizableString? label, LocalizableString? toolTip, ICollection<MenuItemModel> menuItems) : base(icon, LabelWithArrow(label), toolTip)
        {
            MenuItems = menuItems;
        }
    }
}
