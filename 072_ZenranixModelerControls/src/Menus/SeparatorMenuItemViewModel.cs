/*
 * Menu entry that stands for a separator: it has a menu id and position but no command, icon or
 * system command, and both separator flags are always false.
 */
using System;
using System.Collections.Generic;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Controls.Menus
{
    public class SeparatorMenuItemViewModel : ViewModel, IMenuItemViewModel
    {
        private bool isVisible = true;

        public event Action<IMenuItemViewModel> TriggeredEvent;

        public SeparatorMenuItemViewModel(TopLevelMenu menu, double position)
        {
            MenuId = menu.ToString();
            Position = position;
        }

        public SeparatorMenuItemViewModel(string menuId, double position)
        {
            MenuId = menuId;
            Position = position;
        }

        public string MenuId { get; }

        public double Position { get; }

        public Image Icon { get; }

        public LocalizableString LocalizableText { get; set; }

        public string Text => LocalizableText.ToString();

        public Command Command { get; }

        public object CommandParameter { get; }

        public string SystemCommandKey { get; }

        public bool IsEnabled { get; set; }

        /// <summary>
        /// Only IsVisible raises a change notification; the other settable properties are plain
        /// auto-properties that notify nothing.
        /// </summary>
        public bool IsVisible
        {
            get => isVisible;
            set => SetField(ref isVisible, value);
        }

        public Keys ShortcutKey { get; set; }

        public bool IsQuitMenuItem { get; }

        public bool IsAboutMenuItem { get; }

        public bool SeparatorBefore => false;

        public bool SeparatorAfter => false;

        public IEnumerable<IMenuItemViewModel> MenuItems { get; set; }

        /// <summary>
        /// A separator has no children to watch, so the handler is not stored.
        /// </summary>
        public void RegisterMenuItemsChangedHandler(Action action)
        {
            // nothing to do
        }

        /// <summary>
        /// The action argument is ignored; subscribers get this separator as the triggered item.
        /// </summary>
        public void RaiseTriggeredEvent(Action action) => TriggeredEvent?.Invoke(this);
    }
}
