/*
 * Registers the named Eto styles used by RichTextMessageControl. The stack style is vertical,
 * centred and transparent, with padding and spacing. The paragraph and title label styles share
 * the default text colour, and the title is also bold. The constant names are the keys that
 * controls set in their Style property.
 */
using Eto.Drawing;
using Eto;
using Eto.Forms;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Controls.Messages;

[StylesInitializer(int.MaxValue)]
public static class RichTextMessageStyling
{
    public const string RICH_TEXT_MESSAGE_CONTROL_STYLE = "RichTextMessageControlStyle";
    public const string RICH_TEXT_MESSAGE_CONTROL_PARAGRAPH_STYLE = "RichTextMessageControlParagraphStyle";
    public const string RICH_TEXT_MESSAGE_CONTROL_TITLE_STYLE = "RichTextMessageControlTitleStyle";

    public static void Init()
    {
        Style.Add<StackLayout>(RICH_TEXT_MESSAGE_CONTROL_STYLE, stackLayout =>
        {
            stackLayout.Orientation = Orientation.Vertical;
            stackLayout.HorizontalContentAlignment = HorizontalAlignment.Center;
            stackLayout.BackgroundColor = Colors.Transparent;
            // 30 pixels of padding on each side and 10 pixels between items.
            stackLayout.Padding = new Padding(30);
            stackLayout.Spacing = 10;
        });

        Style.Add<Label>(RICH_TEXT_MESSAGE_CONTROL_PARAGRAPH_STYLE, label =>
        {
            label.TextColor = ColorScheme.Text.Default;
        });

        Style.Add<Label>(RICH_TEXT_MESSAGE_CONTROL_TITLE_STYLE, label =>
        {
            label.Font = SystemFonts.Bold();
            label.TextColor = ColorScheme.Text.Default;
        });
    }
}
