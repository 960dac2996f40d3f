/*
 * Fixed colors for a demo custom state button, in a background set and a border set, each with one
 * color for the default, hover, pressed and disabled states. Each value is parsed once from a hex
 * string when its class first initializes.
 */
using Eto.Drawing;

namespace Zenranix.Modeler.Controls.Demo;

internal static class CustomStateButtonColors
{
    public static class Background
    {
        public static Color Default { get; } = new (Color.Parse("#DDDDDD"));

        public static Color Hover { get; } = new (Color.Parse("#BEE6FD"));

        public static Color Pressed { get; } = new (Color.Parse("#C4E5F6"));

        public static Color Disabled { get; } = new (Color.Parse("#CCCCCC"));
    }

    public static class Border
    {
        public static Color Default { get; } = new (Color.Parse("#ADADAD"));

        public static Color Hover { get; } = new (Color.Parse("#3C7FB1"));

        public static Color Pressed { get; } = new (Color.Parse("#2C628B"));

        public static Color Disabled { get; } = new (Color.Parse("#9B9B9B"));
    }
}
