/*
 * Registers the named Eto styles that NotificationBar applies. Each of the five type styles is
 * registered for Panel and branches on the actual control. Applied to a StackLayout, it sets up
 * the horizontal row and the type's background colour. Applied to any other Panel, it sets the
 * fixed bar height, a 1-pixel top and bottom padding, and the type's border colour. The bar is a
 * Panel wrapping a StackLayout that carries the same type style, so the outer colour shows only as
 * a thin line above and below the row. The icon, label and close-button styles share one name and
 * are told apart by control type.
 */
using Eto;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.Buttons;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Controls.NotificationBar;

[StylesInitializer(int.MaxValue)]
public static class NotificationBarStyling
{
    public const string NOTIFICATION_BAR_STYLE = "NotificationBarStyle";
    public const string NOTIFICATION_BAR_DANGER_TYPE_STYLE = "NotificationBarDangerTypeStyle";
    public const string NOTIFICATION_BAR_INFO_TYPE_STYLE = "NotificationBarInfoTypeStyle";
    public const string NOTIFICATION_BAR_NEUTRAL_TYPE_STYLE = "NotificationBarNeutralTypeStyle";
    public const string NOTIFICATION_BAR_SUCCESS_TYPE_STYLE = "NotificationBarSuccessTypeStyle";
    public const string NOTIFICATION_BAR_WARNING_TYPE_STYLE = "NotificationBarWarningTypeStyle";

    public const int NOTIFICATION_BAR_BORDER_SIZE = 1;
    public const int NOTIFICATION_BAR_HORIZONTAL_PADDING = 8;
    /// <summary>
    /// 28 = the 26-pixel inner row plus 1 pixel of padding above and 1 below, which leaves a
    /// 1-pixel border line on each edge.
    /// </summary>
    public const int NOTIFICATION_BAR_HEIGHT = 28;

    public static void Init()
    {
        Style.Add<Panel>(NOTIFICATION_BAR_DANGER_TYPE_STYLE, panel =>
        {
            ApplyNotificationBarTypeStyle(panel, ColorScheme.NotificationBar.BackgroundDanger, ColorScheme.NotificationBar.BorderDanger);
        });

        Style.Add<Panel>(NOTIFICATION_BAR_INFO_TYPE_STYLE, panel =>
        {
            ApplyNotificationBarTypeStyle(panel, ColorScheme.NotificationBar.BackgroundInfo, ColorScheme.NotificationBar.BorderInfo);
        });

        Style.Add<Panel>(NOTIFICATION_BAR_NEUTRAL_TYPE_STYLE, panel =>
        {
            ApplyNotificationBarTypeStyle(panel, ColorScheme.NotificationBar.BackgroundNeutral, ColorScheme.NotificationBar.BorderNeutral);
        });

        Style.Add<Panel>(NOTIFICATION_BAR_SUCCESS_TYPE_STYLE, panel =>
        {
            ApplyNotificationBarTypeStyle(panel, ColorScheme.NotificationBar.BackgroundSuccess, ColorScheme.NotificationBar.BorderSuccess);
        });

        Style.Add<Panel>(NOTIFICATION_BAR_WARNING_TYPE_STYLE, panel =>
        {
            ApplyNotificationBarTypeStyle(panel, ColorScheme.NotificationBar.BackgroundWarning, ColorScheme.NotificationBar.BorderWarning);
        });

        // This one style name is registered for ImageView, CustomStateButton and Label; Eto
        // applies each handler only to controls of its type.
        Style.Add<ImageView>(NOTIFICATION_BAR_STYLE, imageView =>
        {
            imageView.Width = Styling.DEFAULT_ICON_SIZE;
            imageView.Height = Styling.DEFAULT_ICON_SIZE;
        });

        Style.Add<CustomStateButton>(NOTIFICATION_BAR_STYLE, closeButton =>
        {
            // The close button is 16x16 with rounded corners and shows the same close icon in
            // every state; only the pressed and hover backgrounds differ.
            closeButton.Size = new Size(16, 16);
            closeButton.CornerRadius = 2;
            closeButton.ForAllStates(s => s.Image = EtoIcons.Close);
            closeButton.PressedState.BackgroundColor = ColorScheme.NotificationBar.CloseButton.BackgroundMouseDown;
            closeButton.HoverState.BackgroundColor = ColorScheme.NotificationBar.CloseButton.BackgroundMouseOver;
        });

        Style.Add<Label>(NOTIFICATION_BAR_STYLE, label =>
        {
            // No wrapping keeps the message on a single line inside the fixed 26-pixel row; the
            // label takes the remaining width instead.
            label.Wrap = WrapMode.None;
            label.TextColor = ColorScheme.NotificationBar.Text;
        });
    }

    private static void ApplyNotificationBarTypeStyle(Panel panel, ColorSchemeColor backgroundColor, ColorSchemeColor borderColor)
    {
        // StackLayout is itself a Panel, so it has to be tested first or it would get the outer
        // panel's height and border colour.
        if (panel is StackLayout stackLayout)
        {
            ApplyCommonStackLayoutStyle(stackLayout);
            stackLayout.BackgroundColor = backgroundColor;
        }
        else
        {
            ApplyCommonPanelStyle(panel);
            panel.BackgroundColor = borderColor;
        }
    }

    private static void ApplyCommonStackLayoutStyle(StackLayout stackLayout)
    {
        stackLayout.Orientation = Orientation.Horizontal;
        stackLayout.VerticalContentAlignment = VerticalAlignment.Center;
        // 8 pixels between the icon, label, button and close button, plus 8 at each horizontal end
        // and none vertically.
        stackLayout.Spacing = 8;
        stackLayout.Padding = new Padding(8, 0);
        stackLayout.Height = 26;
    }

    private static void ApplyCommonPanelStyle(Panel panel)
    {
        panel.Height = NOTIFICATION_BAR_HEIGHT;
        panel.Padding = new Padding(0, 1);
    }
}
