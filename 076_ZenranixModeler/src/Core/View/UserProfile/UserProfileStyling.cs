/*
 * Registers named Eto styles for the user profile view, covering the avatar, name and email
 * labels, menu buttons, separators and layout containers. Each constant is the key a control's
 * Style property must carry for the matching registration to apply to it. Init adds the styles in
 * one pass, keyed by these constants.
 */
using System.Runtime.InteropServices;
using Eto;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.Buttons;
using Zenranix.Modeler.Controls.Labels;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Core.View.UserProfile;

[StylesInitializer(int.MaxValue)]
static class UserProfileStyling
{
    /// <summary>
    /// These string values are the lookup keys, so changing one here changes which registration a
    /// control with that style name picks up.
    /// </summary>
    public const string AVATAR_STYLE = "UserProfileAvatarImageStyle";
    public const string EMAIL_STYLE = "UserProfileEmailLabelStyle";
    public const string FULL_NAME_STYLE = "UserProfileFullNameLabelStyle";
    public const string INNER_CONTENT_STYLE = "UserProfileInnerContentStyle";
    public const string HORIZONTAL_SEPARATOR_STYLE = "UserProfileHorizontalSeparatorStyle";
    public const string LINK_CONTAINER_STYLE = "UserProfileLinkContainerStyle";
    public const string MENU_CONTAINER_STYLE = "UserProfileMenuContainerStyle";
    public const string MENU_LAYOUT_STYLE = "UserProfileMenuLayoutStyle";
    public const string BORDER_STYLE = "UserProfileBorderStyle";
    public const string BUTTON_STYLE = "UserProfileButtonStyle";

    public static void Init()
    {
        Style.Add<UserAvatarControl>(AVATAR_STYLE, userAvatarControl =>
        {
            userAvatarControl.Size = new Size(56, 56);
        });

        Style.Add<CustomStateButton>(BUTTON_STYLE, button =>
        {
            button.Height = 24;
            button.Font = FontScheme.Normal12px;
            button.TextAlignment = FormattedTextAlignment.Left;
            button.TextOffset = 15;
            // Every state first gets the menu text color and a transparent background. The focus,
            // hover and pressed overrides below come after this call, so they are not overwritten
            // by it.
            button.ForAllStates(s =>
            {
                s.TextColor = ColorScheme.MxDock.Text.Menu;
                s.BackgroundColor = Colors.Transparent;
            }, true);
            button.FocusState.BackgroundColor = ColorScheme.MxDock.Background.MenuHover;
            button.HoverState.BackgroundColor = ColorScheme.MxDock.Background.MenuHover;
            button.PressedState.BackgroundColor = ColorScheme.MxDock.Background.MenuPressed;
        });

        Style.Add<TrimmingLabel>(EMAIL_STYLE, label =>
        {
            label.Font = FontScheme.Normal12px;
            label.TextColor = ColorScheme.MxDock.Text.UserProfileSecondary;
            label.TextTrimming = TextTrimming.Character;
            label.Wrap = WrapMode.None;
        });

        Style.Add<Label>(FULL_NAME_STYLE, label =>
        {
            label.Font = FontScheme.Semibold14px;
            label.TextColor = ColorScheme.MxDock.Text.UserProfilePrimary;
            // Full names wrap per character on Windows and per word on other platforms.
            label.Wrap = RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? WrapMode.Character : WrapMode.Word;
        });

        Style.Add<StackLayout>(INNER_CONTENT_STYLE, stackLayout =>
        {
            stackLayout.HorizontalContentAlignment = HorizontalAlignment.Left;
            // Padding is left 16, top 0, right 16, bottom 4, so the content sits 16 pixels in from
            // each side.
            stackLayout.Padding = new Padding(16, 0, 16, 4);
            stackLayout.Spacing = 4;
        });

        Style.Add<Panel>(LINK_CONTAINER_STYLE, panel =>
        {
            panel.Padding = new Padding(0, 4);
        });

        Style.Add<StackLayout>(MENU_CONTAINER_STYLE, stackLayout =>
        {
            stackLayout.HorizontalContentAlignment = HorizontalAlignment.Stretch;
            stackLayout.Spacing = 0;
        });

        Style.Add<Panel>(HORIZONTAL_SEPARATOR_STYLE, panel =>
        {
            // A width of -1 lets Eto size the width automatically while the height stays at 1,
            // drawing a one-pixel line in the separator color.
            panel.Size = new Size(-1, 1);
            panel.BackgroundColor = ColorScheme.MxDock.Border.MenuSeparator;
        });

        Style.Add<StackLayout>(MENU_LAYOUT_STYLE, stackLayout =>
        {
            stackLayout.HorizontalContentAlignment = HorizontalAlignment.Stretch;
            // The menu gets 16 pixels above it and 8 below, with 4 between items, whereas the menu
            // container style uses zero spacing.
            stackLayout.Padding = new Padding(0, 16, 0, 8);
            stackLayout.Spacing = 4;
        });
    }
}
