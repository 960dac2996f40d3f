/*
 * View model for one menu entry, placed by an id, a position and separator flags, and exposing a
 * Command for the menu to bind. Every constructor that takes an action or an ICommand ends in the
 * private constructor. That constructor wraps the call in an AsyncInvokedCommand, raises
 * TriggeredEvent after each execution and ties the command's Enabled to IsEnabled. The
 * system-command constructor skips that chain, so such items have a SystemCommandKey but a null
 * Command and no text set here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Internationalization;
using MouseEventArgs = Eto.Forms.MouseEventArgs;

namespace Zenranix.Modeler.Controls.Menus
{
    public class MenuItemViewModel : MenuItemContainerViewModel, IMenuItemViewModel
    {
        private Image icon;
        private Keys shortcutKey;
        private bool isVisible = true;

        /// <summary>
        /// Executed is raised from AsyncInvokedCommand.OnExecuted through the dispatcher's
        /// AsyncInvoke, so TriggeredEvent fires inside the dispatched call.
        /// </summary>
        private MenuItemViewModel(ICommand delegatedCommand, object commandParameter = null)
        {
            var command = new AsyncInvokedCommand(dispatcher)
            {
                DelegatedCommand = delegatedCommand,
                CommandParameter = commandParameter
            };
            command.Executed += (_, _) => RaiseMenuItemTriggeredEvent();
            // Ties the command's Enabled to IsEnabled, which the public constructor bodies set
            // after this line has run.
            command.Bind(c => c.Enabled, this, vm => vm.IsEnabled);
            Command = command;
        }

        /// <summary>
        /// Turns a plain Action into a RelayCommand; IsEnabled is not set here and is left to the
        /// public constructors that chain to this one.
        /// </summary>
        protected MenuItemViewModel(LocalizableString text, Action action, Keys shortcutKey)
            : this(new RelayCommand(action))
        {
            LocalizableText = text;
            ShortcutKey = shortcutKey;
        }

        public MenuItemViewModel(string menuId, double position, LocalizableString text, Action action, IEnumerable<IMenuItemViewModel> menuItems,
            bool isEnabled = true, Keys shortcutKey = Keys.None, bool separatorBefore = false, bool separatorAfter = false)
            : this(text, action, shortcutKey)
        {
            MenuId = menuId;
            Position = position;
            IsEnabled = isEnabled;
            MenuItems = menuItems;
            SeparatorBefore = separatorBefore;
            SeparatorAfter = separatorAfter;
        }

        /// <summary>
        /// Shorthand with no child items, passing an empty sequence on to the overload below.
        /// </summary>
        public MenuItemViewModel(TopLevelMenu menu, double position, LocalizableString text, Action action,
            bool isEnabled = true, Keys shortcutKey = Keys.None, bool separatorBefore = false, bool separatorAfter = false)
            : this(menu, position, text, action, Enumerable.Empty<MenuItemViewModel>(), isEnabled, shortcutKey, separatorBefore, separatorAfter)
        {
        }

        public MenuItemViewModel(TopLevelMenu menu, double position, LocalizableString text, Action action, IEnumerable<IMenuItemViewModel> menuItems,
            bool isEnabled = true, Keys shortcutKey = Keys.None, bool separatorBefore = false, bool separatorAfter = false)
            : this(text, action, shortcutKey)
        {
            // MenuId is menu.ToString(), so an item made this way gets the same id as one made
            // with the string overload when that string equals the menu's text.
            MenuId = menu.ToString();
            Position = position;
            IsEnabled = isEnabled;
            MenuItems = menuItems;
            SeparatorBefore = separatorBefore;
            SeparatorAfter = separatorAfter;
        }

        /// <summary>
        /// An item that gets special handling: the main menu puts it in the platform's Quit or About slot.
        /// </summary>
        public MenuItemViewModel(TopLevelMenu menu, double position, LocalizableString text, Action action, SpecialMenuItem specialMenuItem)
            : this(menu, position, text, action)
        {
            // Any value other than Quit or About leaves both flags false.
            IsQuitMenuItem = specialMenuItem == SpecialMenuItem.Quit;
            IsAboutMenuItem = specialMenuItem == SpecialMenuItem.About;
        }

        /// <summary>
        /// Runs an existing ICommand with commandParameter instead of an Action; no child items are
        /// set, so MenuItems is empty.
        /// </summary>
        public MenuItemViewModel(TopLevelMenu menu, double position, LocalizableString text, ICommand delegatedCommand, [CanBeNull] object commandParameter = null,
            bool isEnabled = true, Keys shortcutKey = Keys.None, bool separatorBefore = false, bool separatorAfter = false)
            : this(delegatedCommand, commandParameter)
        {
            LocalizableText = text;
            ShortcutKey = shortcutKey;
            IsEnabled = isEnabled;

            MenuId = menu.ToString();
            Position = position;
            MenuItems = Enumerable.Empty<MenuItemViewModel>();
            SeparatorBefore = separatorBefore;
            SeparatorAfter = separatorAfter;
        }

        public MenuItemViewModel(TopLevelMenu menu, double position, string systemCommandKey, bool separatorBefore = false, bool separatorAfter = false)
        {
            SystemCommandKey = systemCommandKey;

            MenuId = menu.ToString();
            Position = position;
            MenuItems = Enumerable.Empty<MenuItemViewModel>();
            SeparatorBefore = separatorBefore;
            SeparatorAfter = separatorAfter;
        }

        public event EventHandler MouseEnter;

        public event EventHandler MouseLeave;

        public event Action<IMenuItemViewModel> TriggeredEvent;

        public string MenuId { get; }

        public double Position { get; }

        public Image Icon
        {
            get => icon;
            set => SetField(ref icon, value);
        }

        public bool IsVisible
        {
            get => isVisible;
            set
            {
                // ShortcutKey's getter depends on IsVisible, so its change is raised on every set,
                // even when the value did not change.
                SetField(ref isVisible, value);
                OnPropertyChanged(nameof(ShortcutKey));
            }
        }

        public Keys ShortcutKey
        {
            // A hidden item reports Keys.None: with shortcutKey Ctrl+S and IsVisible false this
            // returns Keys.None, while the stored key is kept for when it is shown again.
            get => IsVisible ? shortcutKey : Keys.None;
            set => SetField(ref shortcutKey, value);
        }

        public Command Command { get; }

        public string SystemCommandKey { get; }

        public bool IsQuitMenuItem { get; protected set; }

        public bool IsAboutMenuItem { get; protected set; }

        public bool SeparatorBefore { get; }

        public bool SeparatorAfter { get; }

        public object Tag { get; set; }

        private void RaiseMenuItemTriggeredEvent() => TriggeredEvent?.Invoke(this);

        /// <summary>
        /// Re-raised with this view model as the sender, dropping the original control sender but
        /// keeping the event args.
        /// </summary>
        public void OnMouseEnter(object sender, MouseEventArgs e) => MouseEnter?.Invoke(this, e);

        public void OnMouseLeave(object sender, MouseEventArgs e) => MouseLeave?.Invoke(this, e);
    }
}
