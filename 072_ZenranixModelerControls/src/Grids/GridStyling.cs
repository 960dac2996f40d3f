/*
 * Registers named Eto styles for grid views and button cells, and builds the space-separated style
 * strings that text cells use. Init adds the handlers to Eto's style registry; the string
 * constants are the style names, and several of them are not registered in this class and serve
 * only as names. Icon buttons get an overlaid image, a transparent background and a pointer
 * cursor, and the text-and-icon variant also lays out its row and trims its label.
 */
using System.Runtime.CompilerServices;
using Eto;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.Labels;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Controls.Grids;

[StylesInitializer(int.MaxValue)]
public static class GridStyling
{
    public const string CHECK_BOX_DATA_GRID_CELL_STYLE = "CheckBoxDataGridCellStyle";
    public const string FOCUS_INNER_SELECTED_ROW = "FocusInnerSelectedRow";
    public const string GRID_VIEW_STYLE = "GridViewStyle";
    public const string GRID_VIEW_GRIDLINES_STYLE = "GridViewGridLinesStyle";
    public const string GRID_VIEW_WRAPPING_TEXT_COLUMN_STYLE = "GridViewWrappingTextColumnStyle";
    public const string ICON_BUTTON_CELL_STYLE = "IconButtonCellStyle";
    public const string TEXT_AND_ICON_BUTTON_CELL_STYLE = "TextAndIconIconButtonCellStyle";
    public const string LINK_CELL_TEXT_BOX_STYLE = "LinkCellTextBoxStyle";
    public const string LINK_CELL_LINK_STYLE = "LinkCellLinktyle";
    public const string TEXT_CELL_STYLE = "TextBoxDataGridCellStyle";
    public const string TEXT_WRAP_STYLE_NAME = "TextWrapCellStyle";
    public const string TEXT_NO_WRAP_STYLE_NAME = "TextNoWrapCellStyle";
    public const string TEXT_ALIGN_LEFT_STYLE_NAME = "TextAlignLeftCellStyle";
    public const string TEXT_ALIGN_CENTER_STYLE_NAME = "TextAlignCenterCellStyle";
    public const string TEXT_ALIGN_RIGHT_STYLE_NAME = "TextAlignRightCellStyle";

    public const int DEFAULT_ROW_HEIGHT = 28;
    private const int PADDING = 2;

    public static void Init()
    {
        Style.Add<GridView>(GRID_VIEW_STYLE, gridView => gridView.BackgroundColor = ColorScheme.Controls.Grid.Background!);
        Style.Add<GridView>(GRID_VIEW_GRIDLINES_STYLE, gridView => gridView.GridLines = GridLines.Both);


        Style.Add<Button>(ICON_BUTTON_CELL_STYLE, ApplyIconButtonStyle);
        // One style name carries separate handlers for StackLayout, TrimmingLabel and Button,
        // since Eto matches style handlers by control type as well as by name.
        Style.Add<StackLayout>(TEXT_AND_ICON_BUTTON_CELL_STYLE, layout =>
        {
            layout.Orientation = Orientation.Horizontal;
            layout.VerticalContentAlignment = VerticalAlignment.Center;
            layout.Padding = new Padding(PADDING, 0); // To prevent the button border to touch too close to the edges
        });

        // Overrides the style of the label that's inside the row after the layout container with the buttons
        Style.Add<TrimmingLabel>(TEXT_AND_ICON_BUTTON_CELL_STYLE, label =>
        {
            label.Wrap = WrapMode.None;
            label.TextTrimming = Labels.TextTrimming.CharacterEllipsis;
        });
        Style.Add<Button>(TEXT_AND_ICON_BUTTON_CELL_STYLE, button =>
        {
            ApplyIconButtonStyle(button);
            button.Text = string.Empty; // Clear the text
            // Width adds the padding on both sides to the icon size, so with PADDING 2 the button
            // is DEFAULT_ICON_SIZE + 4 wide and exactly icon-size tall.
            button.Width = Styling.DEFAULT_ICON_SIZE + PADDING * 2;
            button.Height = Styling.DEFAULT_ICON_SIZE;
        });
    }

    /// <summary>
    /// Example: wrap false and Center gives "TextBoxDataGridCellStyle TextNoWrapCellStyle
    /// TextAlignCenterCellStyle"; Eto applies each space-separated name.
    /// </summary>
    public static string GetTextBoxDataGridCellStyle(bool wrap, TextAlignment textAlignment = TextAlignment.Left) =>
        $"{TEXT_CELL_STYLE} {GetTextWrapStyleName(wrap)} {GetTextAlignmentStyleName(textAlignment)}";

    public static string GetTextWrapStyleName(bool wrap) => wrap ? TEXT_WRAP_STYLE_NAME : TEXT_NO_WRAP_STYLE_NAME;

    public static string GetTextAlignmentStyleName(TextAlignment textAlignment)
    {
        // Any alignment other than Left, Center or Right throws ArgumentOutOfRangeException.
        return textAlignment switch
        {
            TextAlignment.Left => TEXT_ALIGN_LEFT_STYLE_NAME,
            TextAlignment.Center => TEXT_ALIGN_CENTER_STYLE_NAME,
            TextAlignment.Right => TEXT_ALIGN_RIGHT_STYLE_NAME,
            _ => throw new ArgumentOutOfRangeException(nameof(textAlignment), textAlignment, null),
        };
    }

    private static void ApplyIconButtonStyle(Button button)
    {
        button.ImagePosition = ButtonImagePosition.Overlay;
        button.BackgroundColor = Colors.Transparent;
        button.Cursor = Cursors.Pointer;
    }
}
