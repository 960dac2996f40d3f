/*
 * Registers a named Eto style for StackLayout. Any layout given this style becomes a horizontal
 * bar, 28 pixels high, with the toolbar background color, vertically centered, stretched children
 * and 2-pixel side padding.
 */
using Eto.Forms;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Controls.Search
{
    [StylesInitializer]
    public static class SearchBarStyling
    {
        public const string SEARCH_BAR_STYLE = "SearchBarStyle";
        
        public static void Init()
        {
            // The style lambda runs for each StackLayout whose Style is set to this name, so Init
            // must run before such layouts are styled.
            Eto.Style.Add<StackLayout>(SEARCH_BAR_STYLE, stackLayout =>
            {
                stackLayout.Orientation = Orientation.Horizontal;
                stackLayout.HorizontalContentAlignment = HorizontalAlignment.Stretch;
                stackLayout.VerticalContentAlignment = VerticalAlignment.Center;
                stackLayout.BackgroundColor = ColorScheme.Background.Toolbar;
                stackLayout.Padding = new Eto.Drawing.Padding(2, 0);
                stackLayout.Height = 28;
            });
        }
    }
}
