/*
 * Supplies a fixed, repeating list of background and text color pairs addressed by an integer
 * index. A private collection parses the hex pairs into ColorScheme.Color wrappers once, when the
 * class is first used. The Background and Text lookups read the two halves of the same pair, so
 * equal indexes give a matching fill and foreground.
 */
using System;
using System.Collections.Generic;
using Eto.Drawing;

namespace Zenranix.Modeler.Theming.Test
{
    /// <summary>
    /// Single source for all colors for the test table
    /// </summary>
    public static class TestTableColorScheme
    {
        /// <summary>
        /// Holds the parsed pairs. The hex table is an instance field, and C# runs field
        /// initializers before the constructor body, so colors is already filled when the loop
        /// reads it, even though it is declared later.
        /// </summary>
        private class ColorSchemeCollection
        {
            private readonly List<(ColorScheme.Color, ColorScheme.Color)> colorSchemeColors;

            public ColorSchemeCollection()
            {
                colorSchemeColors = new List<(ColorScheme.Color, ColorScheme.Color)>();
                // ColorScheme.Color is always named in full here, so the bare Color.Parse is
                // Eto's. List order matches table order, which keeps index i pointing at the same
                // pair in both forms.
                foreach (var (bg, fg) in colors)
                    colorSchemeColors.Add((new ColorScheme.Color(Color.Parse(bg)), new ColorScheme.Color(Color.Parse(fg))));

            }
            /// <summary>
            /// Wraps with modulo, so any non-negative index is valid: index Length + 2 returns
            /// entry 2. A negative index keeps its sign under %, reaches the list as negative, and
            /// the list throws ArgumentOutOfRangeException.
            /// </summary>
            public (ColorScheme.Color, ColorScheme.Color) this[int i] => colorSchemeColors[i % colors.Length];
            public int Length => colors.Length;
            private readonly (string bg, string fg)[] colors =
            {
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
        }

        /// <summary>
        /// Number of distinct pairs; ByIndex repeats them from this index on.
        /// </summary>
        public static int Count => Colors.Length;


        /// <summary>
        /// Created once, at type initialization, and shared by both lookup classes.
        /// </summary>
        private static ColorSchemeCollection Colors { get; } = new ColorSchemeCollection();
        public static class Background
        {
            /// <summary>
            /// First element of the pair: the fill color.
            /// </summary>
            public static ColorScheme.Color ByIndex(int i) => Colors[i].Item1;

        }
        public static class Text
        {
            /// <summary>
            /// Second element of the pair: the text color meant to sit on Background.ByIndex(i).
            /// </summary>
            public static ColorScheme.Color ByIndex(int i) => Colors[i].Item2;
        }
    }
}
