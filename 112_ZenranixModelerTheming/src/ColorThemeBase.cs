namespace Zenranix.Modeler.Theming;

/// <summary>
/// Base class for defining theme colors for a single theme.
/// </summary>
internal abstract class ColorThemeBase
{
    /// <summary>
    /// The theme that this definition defines colors for.
    /// </summary>
    protected abstract Theme Theme { get; }

    /// <summary>
    /// Register a color definition for the current theme.
    /// </summary>
    protected ColorSchemeValue this[ColorSchemeColor color]
    {
        // Assigning a color twice within one theme throws.
        set { color.Map(value, Theme); }
    }

    /// <summary>
    /// Blend the color with a blend color.
    /// </summary>
    internal ColorSchemeValue Blend(ColorSchemeColor baseColor, ColorSchemeValue blendColor)
    {
        // The base color must already be mapped for this theme, so define it before blending.
        return baseColor.ValueForTheme(Theme).Blend(blendColor);
    }
}
