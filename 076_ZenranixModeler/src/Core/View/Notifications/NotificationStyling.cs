/*
 * Registers Eto named styles for the notification popup and its parts, using theme colours and
 * fonts. Init adds one handler per style name. Controls opt in by setting their Style to the
 * matching constant, as NotificationStack and NotificationView do. The constants are the only link
 * between a style name and its controls, so renaming only one side stops the handler from
 * applying.
 */
using Eto;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.Buttons;
using Zenranix.Modeler.Controls.Popups;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Core.View.Notifications;

[StylesInitializer(int.MaxValue)]
public static class NotificationStyling
{
    /// <summary>
    /// Matches the width NotificationStackViewModel reports for the popup.
    /// </summary>
    internal const int WIDTH = 360;

    public const string BODY_STYLE = "NotificationBodyStyle";
    internal const string CLOSE_BUTTON_STYLE = "NotificationCloseButtonStyle";
    internal const string CONTENT_STYLE = "NotificationContentStyle";
    internal const string BUTTON_LAYOUT_STYLE = "NotificationButtonLayoutStyle";
    internal const string WINDOW_STYLE = "NotificationWindowStyle";
    internal const string OUTER_STACK_LAYOUT_STYLE = "OuterStackLayoutStyle";
    internal const string HEADER_STYLE = "NotificationHeaderStyle";
    internal const string IMAGE_STYLE = "NotificationImageStyle";
    internal const string MESSAGE_STYLE = "NotificationMessageStyle";
    internal const string EXTERNAL_LINK_STYLE = "NotificationExternalLinkStyle";

    /// <summary>
    /// Each Style.Add registers a handler that Eto runs on controls of that type whose Style
    /// includes the name.
    /// </summary>
    public static void Init()
    {
        Style.Add<StackLayout>(BODY_STYLE, stackLayout =>
        {
            stackLayout.BackgroundColor = ColorScheme.Notification.Background.Default;
            // Horizontal orientation places the icon, the content column and the close button side
            // by side, with 16 units between and around them.
            stackLayout.Orientation = Orientation.Horizontal;
            stackLayout.Spacing = 16;
            stackLayout.Padding = new Padding(16);
        });

        Style.Add<StackLayout>(BUTTON_LAYOUT_STYLE, stackLayout =>
        {
            stackLayout.Orientation = Orientation.Horizontal;
            stackLayout.Spacing = 10;
            stackLayout.HorizontalContentAlignment = HorizontalAlignment.Center;
            stackLayout.Padding = new Padding(0, 10, 0, 0);
        });

        Style.Add<CustomStateButton>(CLOSE_BUTTON_STYLE, closeButton =>
        {
            closeButton.Size = new Size(16, 16);
            closeButton.CornerRadius = 2;

            // Gives every button state the same close icon; the pressed and hover states then get
            // their own backgrounds.
            closeButton.ForAllStates(state => { state.Image = EtoIcons.NotificationCloseButton; }, true);

            closeButton.PressedState.BackgroundColor = ColorScheme.Notification.Background.CloseButtonPressed;
            closeButton.HoverState.BackgroundColor = ColorScheme.Notification.Background.CloseButtonHover;
        });

        Style.Add<StackLayout>(CONTENT_STYLE, stackLayout => { stackLayout.Spacing = 2; });

        Style.Add<Label>(HEADER_STYLE, label =>
        {
            label.Font = FontScheme.Semibold12px;
            label.TextColor = ColorScheme.Notification.Text.Header;
        });

        Style.Add<ImageView>(IMAGE_STYLE, image => { image.Size = new Size(48, 48); });

        Style.Add<Label>(MESSAGE_STYLE, label =>
        {
            label.Font = FontScheme.Normal12px;
            label.TextColor = ColorScheme.Notification.Text.Message;
            // Word wrap lets long messages grow in height inside the fixed-width popup.
            label.Wrap = WrapMode.Word;
        });

        Style.Add<StackLayout>(OUTER_STACK_LAYOUT_STYLE, stackLayout =>
        {
            stackLayout.Spacing = 8;
            stackLayout.Padding = new Padding(0, 8, 0, 0);
            // Stretch makes each notification fill the stack's width.
            stackLayout.HorizontalContentAlignment = HorizontalAlignment.Stretch;
        });

        // Combined with the shared ExternalLinkStyle in NotificationView, this style only adds top
        // padding.
        Style.Add<ExternalLinkButton>(EXTERNAL_LINK_STYLE, externalLinkButton => externalLinkButton.Padding = new Padding(0, 2, 0, 0));
    }
}
