/*
 * Keeps one colour per theme, each registered at most once through Map. It returns the colour for
 * a given theme, or, through the implicit conversions, for ThemeManager.CurrentTheme. The
 * System.Drawing conversion goes through the Eto conversion, so both resolve the same way.
 */
using System;
using System.Collections.Generic;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Theming;

public class ColorSchemeColor
{
    public Color FromTheme(Theme theme)
    {
        return ValueForTheme(theme).Color;
    }

    internal void Map(ColorSchemeValue value, Theme theme)
    {
        Validate.ArgumentNotNull(value, "value");

        // A second mapping for the same theme is rejected instead of overwriting the first.
        if (colors.ContainsKey(theme)) {
            throw new System.InvalidOperationException("A theme color can only be defined once.");
        }

        colors[theme] = value;
    }

    public static implicit operator Color(ColorSchemeColor color)
    {
        // The theme is read on every conversion, so the result follows whichever theme is current
        // at that moment.
        return color.FromTheme(ThemeManager.CurrentTheme);
    }

    /// <summary>
    /// The same colour for GDI+ and WinForms drawing, resolved with the theme active when converted.
    /// </summary>
    public static implicit operator System.Drawing.Color(ColorSchemeColor color)
    {
        return ((Color)color).ToLegacy();
    }

    internal ColorSchemeValue ValueForTheme(Theme theme)
    {
        // The dictionary indexer throws KeyNotFoundException for a theme that was never mapped.
        return colors[theme];
    }

    private readonly Dictionary<Theme, ColorSchemeValue> colors = [];
}
