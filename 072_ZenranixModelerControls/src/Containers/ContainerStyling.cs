/*
 * Registers two named Eto styles for Panel, both painted in the scheme's border color. The default
 * border style adds one pixel of padding, so child content leaves a one-pixel frame of that color
 * showing. The horizontal style turns the panel itself into a thin line.
 */
using Eto;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Controls.Containers
{
    /// <summary>
    /// The styler for container widgets.
    /// All the control-specific styling for container widgets is specified here.
    /// </summary>
    [StylesInitializer(int.MaxValue)]
    public static class ContainerStyling
    {
        public const string DEFAULT_BORDER_STYLE = "DefaultBorderStyle";
        public const string HORIZONTAL_BORDER_STYLE = "HorizontalBorderStyle";
        public static void Init()
        {
            Style.Add<Panel>(DEFAULT_BORDER_STYLE,
                panel =>
                {
                    panel.BackgroundColor = ColorScheme.Controls.Common.BorderContainer;
                    panel.Padding = new Padding(1);
                });
            Style.Add<Panel>(HORIZONTAL_BORDER_STYLE,
                panel =>
                {
                    // Width -1 leaves the width to the layout, and height 1 makes the panel a
                    // one-pixel-tall rule.
                    panel.Size = new Size(-1, 1);
                    panel.BackgroundColor = ColorScheme.Controls.Common.BorderContainer;
                });
        }
    }
}
