/*
 * Extends a menu item container with an id, an ordering position, an icon, a command, a shortcut,
 * visibility and separator flags, and markers for the quit and about items. Because it is also a
 * container, each item can hold child MenuItems, which lets menus nest.
 */
using System;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.Menus
{
    public interface IMenuItemViewModel : IMenuItemContainerViewModel
    {
        /// <summary>
        /// The handler receives the item that fired, so one handler can serve many items.
        /// </summary>
        event Action<IMenuItemViewModel> TriggeredEvent;

        string MenuId { get; }
        double Position { get; }
        Image Icon { get; }
        Command Command { get; }
        string SystemCommandKey { get; }
        bool IsVisible { get; set; }
        Keys ShortcutKey { get; set; }
        bool IsQuitMenuItem { get; }
        bool IsAboutMenuItem { get; }
        bool SeparatorBefore { get; }
        bool SeparatorAfter { get; }
    }
}
