/*
 * Registers the named Eto styles that NotificationPopup applies by their string names. Each style
 * sets spacing, sizes, padding, fonts or colors on one control type. A name that does not match a
 * Style string in the popup has no effect there.
 */
using Eto.Drawing;
using Eto;
using Eto.Forms;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Core.View.Notifications
{
    [StylesInitializer]
    public static class NotificationStyling
    {
        public static void Init()
        {
            Style.Add<StackLayout>("NotificationBodyStyle", (stackLayout) =>
            {
                stackLayout.BackgroundColor = ColorScheme.Background.Notification;
                stackLayout.Orientation = Orientation.Horizontal;
                // The 16-pixel spacing and padding separate the 48x48 image, the text column and
                // the close button inside the colored body.
                stackLayout.Spacing = 16;
                stackLayout.Padding = new Padding(16);
            });

            // Registered for ImageView, so it applies only where the styled control is an
            // ImageView.
            Style.Add<ImageView>("NotificationCloseButtonStyle", (imageView) =>
            {
                imageView.Size = new Size(16, 16);
            });

            Style.Add<StackLayout>("NotificationContentStyle", (stackLayout) =>
            {
                stackLayout.Spacing = 2;
            });

            Style.Add<Panel>("NotificationBorderStyle", (panel) =>
            {
                // Eto's Padding order is left, top, right, bottom. This leaves an 8-pixel margin
                // above and to the right of the body, where the close button sits.
                panel.Padding = new Padding(0, 8, 8, 0);
            });

            Style.Add<Label>("NotificationHeaderStyle", (label) =>
            {
                // The header and message share a 9.5pt font and differ only in weight and color.
                label.Font = new Font("Segoe UI", 9.5f, FontStyle.Bold, FontDecoration.None);
                label.TextColor = ColorScheme.Text.NotificationHeader;
            });

            Style.Add<Label>("NotificationMessageStyle", (label) =>
            {
                label.Font = new Font("Segoe UI", 9.5f, FontStyle.None, FontDecoration.None);
                label.TextColor = ColorScheme.Text.NotificationMessage;
                // Word wrapping matters because the popup width is fixed while its height is
                // automatic, so long messages wrap onto more lines.
                label.Wrap = WrapMode.Word;
            });

            Style.Add<ImageView>("NotificationImageStyle", (imageView) =>
            {
                imageView.Size = new Size(48, 48);
            });
        }
    }
}
