/*
 * Registers a named Eto style, so any Label given this style name gets text centered both ways and
 * the tool-window background color from the color scheme.
 */
using Eto;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.VersionControl.View.Status
{
    [StylesInitializer]
    public static class Styling
    {
        public const string CHANGES_TOOL_WINDOW_LABEL_STYLE = "ChangesToolWindowLabelStyle";

        public static void Init()
        {
            Style.Add<Label>(CHANGES_TOOL_WINDOW_LABEL_STYLE, label =>
            {
                label.TextAlignment = TextAlignment.Center;
                label.VerticalAlignment = VerticalAlignment.Center;
                label.BackgroundColor = ColorScheme.Background.ToolWindow;
            });
        }
    }
}
