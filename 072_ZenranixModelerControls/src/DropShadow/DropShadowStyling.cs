/*
 * Defines two shadow presets, elevation 2 and elevation 4, first as individual values and then
 * bundled into DropShadowStyle objects, which are built once in the static constructor.
 */
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Controls.DropShadow
{
    public static class DropShadowStyling
    {
        public static ColorSchemeColor Elevation2Color => ColorScheme.Background.DropShadow;
        /// <summary>
        /// This is written as a float literal and widened to double, so it holds the float nearest
        /// to 0.35 rather than the double 0.35.
        /// </summary>
        public static double Elevation2Opacity => 0.35f;
        public static double Elevation2Direction => 315;
        public static double Elevation2Depth => 2;
        public static double Elevation2Blur => 7;

        public static ColorSchemeColor Elevation4Color => ColorScheme.Background.DropShadow;
        public static double Elevation4Opacity => 0.5;
        public static double Elevation4Direction => 315;
        public static double Elevation4Depth => 4;
        public static double Elevation4Blur => 20;

        /// <summary>
        /// Both styles are built once from the values above. The bundled styles keep the DropShadow
        /// color that ColorScheme returned at first use of this class, while the Elevation color
        /// properties read it again on every call.
        /// </summary>
        public static DropShadowStyle ElevationStyle2 { get; private set; }
        public static DropShadowStyle ElevationStyle4 { get; private set; }

        static DropShadowStyling()
        {
            ElevationStyle2 = new DropShadowStyle
            {
                Color = Elevation2Color, Opacity = Elevation2Opacity, Direction = Elevation2Direction,
                Depth = Elevation2Depth, Blur = Elevation2Blur
            };

            ElevationStyle4 = new DropShadowStyle
            {
                Color = Elevation4Color, Opacity = Elevation4Opacity, Direction = Elevation4Direction,
                Depth = Elevation4Depth, Blur = Elevation4Blur
            };
        }
    }
}
