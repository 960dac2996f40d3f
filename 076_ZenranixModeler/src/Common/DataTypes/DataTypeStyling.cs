/*
 * Registers four named Eto styles for the data type panel: a stretching vertical stack, a
 * horizontal bottom row with top padding and fixed height, a right-padded panel around the text
 * box, and a read-only text box with the theme's disabled background. Controls receive them by
 * setting the matching Style string.
 */
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Common.DataTypes
{
    [StylesInitializer(int.MaxValue)]
    public static class DataTypeStyling
    {
        public const string DATA_TYPE_STYLE = "DataTypeStyle";
        public const string DATA_TYPE_BOTTOM_STYLE = "DataTypeBottomStyle";
        public const string DATA_TYPE_BOTTOM_META_PANEL_STYLE = "DataTypeBottomMetaPanelStyle";
        public const string DATA_TYPE_BOTTOM_META_TEXT_BOX_STYLE = "DataTypeBottomMetaTextBoxStyle";

        public static void Init()
        {
            Eto.Style.Add<Eto.Forms.StackLayout>(DATA_TYPE_STYLE, stackLayout =>
            {
                stackLayout.HorizontalContentAlignment = Eto.Forms.HorizontalAlignment.Stretch;
            });
            Eto.Style.Add<Eto.Forms.StackLayout>(DATA_TYPE_BOTTOM_STYLE, stackLayout =>
            {
                stackLayout.Orientation = Eto.Forms.Orientation.Horizontal;
                stackLayout.VerticalContentAlignment = Eto.Forms.VerticalAlignment.Top;
                // The four-pixel top padding separates the bottom row from the drop-down above it;
                // a width of -1 leaves the width automatic.
                stackLayout.Padding = new Eto.Drawing.Padding(0, 4, 0, 0);
                stackLayout.Size = new Eto.Drawing.Size(-1, 28); //adds 1 pixel of useless height + padding to accomodate default height of textboxes
            });
            Eto.Style.Add<Eto.Forms.Panel>(DATA_TYPE_BOTTOM_META_PANEL_STYLE, panel =>
            {
                panel.Padding = new Eto.Drawing.Padding(0, 0, 8, 0);
            });
            Eto.Style.Add<Eto.Forms.TextBox>(DATA_TYPE_BOTTOM_META_TEXT_BOX_STYLE, textBox =>
            {
                // Read-only with a disabled look, because its text is set only in code after the
                // user picks through the Select button.
                textBox.BackgroundColor = ColorScheme.Controls.Common.BackgroundDisabled;
                textBox.ReadOnly = true;
            });
        }
    }
}
