/*
 * Registers the look of flat expanders. A default style applies to every FlatExpander and sets its
 * border thickness and colors from the theme, and two named styles serve the header strip and its
 * label.
 */
using Eto;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.Labels;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Controls.Containers
{
    [StylesInitializer(int.MaxValue)]
    internal static class FlatExpanderStyling
    {
        internal const string HEADER_STYLE = "FlatExpanderHeaderStyle";
        internal const string HEADER_LABEL_STYLE = "FlatExpanderHeaderLabelStyle";

        public static void Init()
        {
            Style.Add<FlatExpander>(null, flatExpander =>
            {
                // A one-pixel border on every side of the header.
                flatExpander.HeaderBorderThickness = new Padding(1);
                flatExpander.HeaderBorderColor = ColorScheme.Controls.FlatExpander.HeaderBorderDefault;
                flatExpander.HeaderActiveBorderColor = ColorScheme.Controls.FlatExpander.HeaderBorderActive;
                flatExpander.HeaderHoverBorderColor = ColorScheme.Controls.FlatExpander.HeaderBorderMouseOver;
                flatExpander.HeaderBackgroundColor = ColorScheme.Controls.FlatExpander.HeaderBackground;
                flatExpander.ContentBackgroundColor = ColorScheme.Controls.FlatExpander.ContentBackground;
            });

            // Applies only to layouts whose Style is HEADER_STYLE, such as FlatExpanderHeader.
            Style.Add<StackLayout>(HEADER_STYLE, stackLayout =>
            {
                stackLayout.Orientation = Orientation.Horizontal;
                stackLayout.VerticalContentAlignment = VerticalAlignment.Top;
                // Gives the header a fixed height of 26 pixels, with its content aligned to the
                // top.
                stackLayout.Height = 26;
            });

            Style.Add<TrimmingLabel>(HEADER_LABEL_STYLE, label =>
            {
                label.VerticalAlignment = VerticalAlignment.Top;
                label.Font = FontScheme.Semibold12px;
                label.TextColor = ColorScheme.Text.Default;
                // Long header text is cut at a character boundary and ends with an ellipsis.
                label.TextTrimming = Labels.TextTrimming.CharacterEllipsis;
            });
        }
    }
}
