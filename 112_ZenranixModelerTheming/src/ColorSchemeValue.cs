/*
 * Holds an Eto colour parsed from a string. Blend and WithOpacity return new values rather than
 * changing this one.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Eto.Drawing;

namespace Zenranix.Modeler.Theming;

internal class ColorSchemeValue
{
    public Color Color {
        get { return color; }
    }

    private ColorSchemeValue(Color color)
    {
        this.color = color;
    }

    internal ColorSchemeValue(string value)
    {
        Validate.StringArgument(value, "value");
        color = Color.Parse(value);
    }

    internal ColorSchemeValue Blend(ColorSchemeValue blendColor)
    {
        Validate.ArgumentNotNull(blendColor, "blendColor");
        return new ColorSchemeValue(Color.Blend(Color, blendColor.Color));
    }

    internal ColorSchemeValue WithOpacity(int percentage)
    {
        // The accepted range is 0 to 100 inclusive.
        Validate.Argument(percentage >= 0, "percentage", "Opacity percentage must be zero or larger.");
        Validate.Argument(percentage <= 100, "percentage", "Opacity percentage cannot be larger than 100.");

        var result = new ColorSchemeValue(color);
        // The percentage is scaled onto alpha's 0 to 1 range, so 40 gives A = 0.4. Dividing by
        // 100f keeps the fraction that integer division would drop.
        result.color.A = percentage / 100f;
        return result;
    }

    private Color color;
}
