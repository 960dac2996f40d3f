/*
 * Registers the named Eto styles for the app-switcher popup, its group layouts, its titles and its
 * link buttons. The constants are the style names that AppSwitcherMenu puts on its controls. The
 * button style also sets the link image and its spacing, which AppSwitcherLinkButton uses when it
 * lays out content.
 */
using Eto.Forms;
using Zenranix.Modeler.Controls.Buttons;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Core.View.AppSwitcher
{
    [StylesInitializer(int.MaxValue)]
    public static class AppSwitcherStyling
    {
        internal const string BORDER_STYLE = "AppSwitcherBorderStyle";
        internal const string BUTTON_STYLE = "AppSwitcherButtonStyle";
        internal const string CONTENT_STYLE = "AppSwitcherContentStyle";
        internal const string GROUP_LAYOUT_STYLE = "AppSwitcherGroupLayoutStyle";
        internal const string GROUP_TITLE_STYLE = "AppSwitcherGroupTitleStyle";
        internal const string GROUP_TITLE_CONTAINER_STYLE = "AppSwitcherGroupTitleContainerStyle";
        internal const string WINDOW_STYLE = "AppSwitcherWindowStyle";

        public static void Init()
        {
            Style.Add<StackLayout>(CONTENT_STYLE, stackLayout =>
            {
                stackLayout.Spacing = 8;
                // Eto padding order is left, top, right, bottom: 16 on each side, 4 above, none
                // below.
                stackLayout.Padding = new Eto.Drawing.Padding(16, 4, 16, 0);
            });

            Style.Add<StackLayout>(GROUP_LAYOUT_STYLE, stackLayout =>
            {
                stackLayout.HorizontalContentAlignment = HorizontalAlignment.Stretch;
            });

            Style.Add<Panel>(GROUP_TITLE_CONTAINER_STYLE, panel =>
            {
                panel.Padding = new Eto.Drawing.Padding(4, 4, 0, 4);
            });

            Style.Add<Label>(GROUP_TITLE_STYLE, label =>
            {
                label.Font = FontScheme.Semibold12px;
                label.TextColor = ColorScheme.MxDock.Text.MenuSeparator;
            });

            Style.Add<AppSwitcherLinkButton>(BUTTON_STYLE, customLinkButton =>
            {
                // 168 plus 16 padding per side gives the popup width of 200.
                customLinkButton.Width = 168;
                customLinkButton.Height = 24;

                customLinkButton.CornerRadius = 4;
                customLinkButton.Font = FontScheme.Normal12px;
                customLinkButton.TextAlignment = Eto.Drawing.FormattedTextAlignment.Left;
                customLinkButton.TextOffset = 8;
                // A 16x16 link image at offset 4 makes ArrangeContent reserve 24 pixels while
                // hovered, pressed or focused.
                customLinkButton.LinkImage = EtoIcons.MxDockExternalLink;
                customLinkButton.LinkImageSize = new Eto.Drawing.Size(16,16);
                customLinkButton.LinkImageOffset = 4;

                // Every state gets the same base look first; the lines after it override the
                // background or text colour for specific states.
                customLinkButton.ForAllStates(s =>
                {
                    s.ImageSize = new Eto.Drawing.Size(16, 16);
                    s.ImageOffset = 4;
                    s.TextColor = ColorScheme.MxDock.Text.Menu;
                    s.BackgroundColor = Eto.Drawing.Colors.Transparent;
                });
                // Focus and hover share one colour, so keyboard and mouse highlights look alike.
                customLinkButton.FocusState.BackgroundColor = ColorScheme.MxDock.Background.MenuHover;
                customLinkButton.HoverState.BackgroundColor = ColorScheme.MxDock.Background.MenuHover;
                customLinkButton.PressedState.BackgroundColor = ColorScheme.MxDock.Background.MenuPressed;
                customLinkButton.DisabledState.TextColor = ColorScheme.MxDock.Text.MenuDisabled;
                // Disabled buttons get the default button background instead of the transparent
                // one set for all states.
                customLinkButton.DisabledState.BackgroundColor = ColorScheme.MxDock.Background.ButtonDefault;
            });
        }
    }
}
