/*
 * A popup that lists app-switcher links in titled groups. GetContent builds one vertical stack per
 * group from the view model: a title label, then one link button per item. Clicking a button calls
 * the view model's OnLinkButtonActivated. The buttons are also kept in linkButtons so that Up or
 * Down can move focus into the list when no button has it yet.
 */
using System.Collections.Generic;
using System.Linq;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.Popups;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Core.View.AppSwitcher
{
    public class AppSwitcherMenu : Popup
    {
        /// <summary>
        /// Assumes DataContext has been set to an AppSwitcherMenuViewModel; any other value makes
        /// this cast fail.
        /// </summary>
        private AppSwitcherMenuViewModel ViewModel => (AppSwitcherMenuViewModel)DataContext!;

        public AppSwitcherMenu()
        {
            // Combines the shared popup menu style with the app-switcher window style.
            Style = $"PopupMenuStyle {AppSwitcherStyling.WINDOW_STYLE}";
        }

        private readonly List<AppSwitcherLinkButton> linkButtons = new List<AppSwitcherLinkButton>();

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (e.Key is Keys.Down or Keys.Up)
            {
                // If a button already has focus, arrow handling is left alone; otherwise focus
                // jumps to the first button.
                var itemHasFocus = linkButtons?.Any(x => x.HasFocus) ?? true;
                if (itemHasFocus)
                {
                    return;
                }

                var firstVisibleItemWithIndex = linkButtons?.FirstOrDefault();
                firstVisibleItemWithIndex?.Focus();
            }
        }

        protected override Control GetContent()
        {
            // ToArray runs the iterator right away, so linkButtons is cleared and refilled each
            // time the content is built.
            return new StackLayout(CreateContentItems().ToArray())
            {
                Style = AppSwitcherStyling.CONTENT_STYLE
            };
        }

        private IEnumerable<StackLayoutItem> CreateContentItems()
        {
            // Clearing first stops a rebuild from keeping buttons of earlier content.
            linkButtons.Clear();

            // One counter shared by all groups through the local function, so two groups of 3 and
            // 2 items get tab indexes 0–2 and 3–4.
            var tabIndex = 0;
            foreach (var groupName in ViewModel.GroupNames)
            {
                yield return new StackLayoutItem(new StackLayout(CreateGroupItems(groupName).ToArray())
                {
                    Style = AppSwitcherStyling.GROUP_LAYOUT_STYLE
                });
            }

            IEnumerable<StackLayoutItem> CreateGroupItems(LocalizableString groupName)
            {
                yield return new StackLayoutItem(new Panel
                {
                    Style = AppSwitcherStyling.GROUP_TITLE_CONTAINER_STYLE,
                    Content = new Label
                    {
                        Style = AppSwitcherStyling.GROUP_TITLE_STYLE,
                        Text = groupName
                    }
                });

                // Each command lambda captures its own urlDetails, so every button opens its own
                // link.
                foreach (var (urlDetails, image) in ViewModel.GetGroupItems(groupName))
                {
                    var appSwitcherButton = new AppSwitcherLinkButton
                    {
                        Style = AppSwitcherStyling.BUTTON_STYLE,
                        Command = new RelayCommand(() => ViewModel.OnLinkButtonActivated(urlDetails)),
                        Image = image,
                        TabIndex = tabIndex++,
                        Text = urlDetails.UrlTitle,
                    };
                    linkButtons.Add(appSwitcherButton);

                    yield return new StackLayoutItem(appSwitcherButton);
                }
            }
        }
    }
}
