/*
 * Provides a fixed, index-addressed palette of background and text color pairs as ColorSchemeColor
 * objects. The private collection maps each hex pair through ColorSchemeValue for
 * ThemeManager.CurrentTheme once, while the static Colors property is initialized.
 * ThemeManager.Init must therefore run first, or the enum default Dark is used. Later theme
 * changes are not reflected. Background.ByIndex and Text.ByIndex read the two halves of the same
 * pair, so equal indices give a matching background and text color.
 */
using System.Collections.Generic;

// Will only be applied in Testsuite mode,
// but it has its own namespace to not change the big zenranix namespace, but highlight it in intellisense
namespace Zenranix.Modeler.Theming.Test
{
    public static class TestTableColorScheme
    {
        private class ColorSchemeCollection
        {
            /// <summary>
            /// Holds the mapped pairs in the same order as the colors array, which the indexer
            /// relies on.
            /// </summary>
            readonly List<(ColorSchemeColor BackgroundColor, ColorSchemeColor ForegroundColor)> colorSchemeColors;

            // Distinct colors (need for color blindness accessibility)
            readonly (string BackgroundColor, string ForegroundColor)[] colors = {
                ("#00FF00", "#000000"),
                ("#0000FF", "#FFFFFF"),
                ("#FF0000", "#000000"),
                ("#01FFFE", "#000000"),
                ("#FFA6FE", "#000000"),
                ("#FFDB66", "#000000"),
                ("#006401", "#FFFFFF"),
                ("#010067", "#FFFFFF"),
                ("#95003A", "#FFFFFF"),
                ("#007DB5", "#FFFFFF"),
                ("#FF00F6", "#000000"),
                ("#774D00", "#FFFFFF"),
                ("#FFEEE8", "#000000"),
                ("#90FB92", "#000000"),
                ("#0076FF", "#000000"),
                ("#D5FF00", "#000000"),
                ("#FF937E", "#000000"),
                ("#6A826C", "#000000"),
                ("#FF029D", "#000000"),
                ("#FE8900", "#000000"),
                ("#7A4782", "#000000"),
                ("#7E2DD2", "#000000"),
                ("#85A900", "#000000"),
                ("#FF0056", "#000000"),
                ("#A42400", "#000000"),
                ("#00AE7E", "#000000"),
                ("#683D3B", "#000000"),
                ("#BDC6FF", "#000000"),
                ("#263400", "#000000"),
                ("#BDD393", "#000000"),
                ("#00B917", "#000000"),
                ("#9E008E", "#000000"),
                ("#001544", "#000000"),
                ("#C28C9F", "#000000"),
                ("#FF74A3", "#000000"),
                ("#01D0FF", "#000000"),
                ("#004754", "#000000"),
                ("#E56FFE", "#000000"),
                ("#788231", "#000000"),
                ("#0E4CA1", "#000000"),
                ("#91D0CB", "#000000"),
                ("#BE9970", "#000000"),
                ("#968AE8", "#000000"),
                ("#BB8800", "#000000"),
                ("#43002C", "#000000"),
                ("#DEFF74", "#000000"),
                ("#00FFC6", "#000000"),
                ("#FFE502", "#000000"),
                ("#620E00", "#000000"),
                ("#008F9C", "#000000"),
                ("#98FF52", "#000000"),
                ("#7544B1", "#000000"),
                ("#B500FF", "#000000"),
                ("#00FF78", "#000000"),
                ("#FF6E41", "#000000"),
                ("#005F39", "#000000"),
                ("#6B6882", "#000000"),
                ("#5FAD4E", "#000000"),
                ("#A75740", "#000000"),
                ("#A5FFD2", "#000000"),
                ("#FFB167", "#000000"),
                ("#009BFF", "#000000"),
                ("#E85EBE", "#000000"),
                ("#000000", "#FFFFFF")
            };

            /// <summary>
            /// Counts the source array, which has 64 entries, rather than the mapped list; after
            /// construction both hold the same number.
            /// </summary>
            public int Length => colors.Length;

            internal ColorSchemeCollection()
            {
                colorSchemeColors = new List<(ColorSchemeColor BackgroundColor, ColorSchemeColor ForegroundColor)>();
                foreach (var color in colors)
                {
                    var background = color.BackgroundColor;
                    var foreground = color.ForegroundColor;
                    var backgroundColorSchemeColor = new ColorSchemeColor();
                    // Each color gets its own ColorSchemeColor instance, mapped only for the theme
                    // that is current at construction.
                    backgroundColorSchemeColor.Map(new ColorSchemeValue(background), ThemeManager.CurrentTheme);
                    var foregroundColorSchemeColor = new ColorSchemeColor();
                    foregroundColorSchemeColor.Map(new ColorSchemeValue(foreground), ThemeManager.CurrentTheme);
                    colorSchemeColors.Add((backgroundColorSchemeColor, foregroundColorSchemeColor));
                }
            }

            /// <summary>
            /// Indices wrap modulo the palette size, so with 64 pairs index 70 returns pair 6, the
            /// seventh. A negative index leaves a negative remainder that is out of range for the
            /// list, so i must be non-negative.
            /// </summary>
            public (ColorSchemeColor BackgroundColor, ColorSchemeColor ForegroundColor) this[int i] => colorSchemeColors[i % colors.Length];
        }

        /// <summary>
        /// Built once during the static initialization of TestTableColorScheme and shared by
        /// Background, Text and Count.
        /// </summary>
        private static ColorSchemeCollection Colors { get; } = new ColorSchemeCollection();
        public static int Count => Colors.Length;

        public static class Background
        {
            /// <summary>
            /// Uses the same wrapping as the indexer. Text.ByIndex with the same i returns the
            /// foreground paired with this background.
            /// </summary>
            public static ColorSchemeColor ByIndex(int i) => Colors[i].BackgroundColor;
        }

        public static class Text
        {
            public static ColorSchemeColor ByIndex(int i) => Colors[i].ForegroundColor;
        }
    }
}
