/*
 * Describes a color plus font flags; value equality on both lets ToRichText deduplicate styles and
 * merge neighbouring runs.
 */
using Eto.Drawing;

namespace Zenranix.Modeler.Controls.TextEditors;

public class SyntaxColoringStyle
{
    public SyntaxColoringStyle(Color color)
    {
        Color = color;
        SyntaxFontStyle = SyntaxFontStyle.Regular;
    }

    public SyntaxColoringStyle(Color color, SyntaxFontStyle syntaxFontStyle)
    {
        Color = color;
        SyntaxFontStyle = syntaxFontStyle;
    }

    public Color Color { get; }
    public SyntaxFontStyle SyntaxFontStyle { get; }

    public override bool Equals(object obj)
    {
        return obj is SyntaxColoringStyle other &&
               Color.Equals(other.Color) && SyntaxFontStyle.Equals(other.SyntaxFontStyle);
    }

    /// <summary>
    /// The hash mixes the same two fields that Equals compares, so equal styles hash alike.
    /// </summary>
    public override int GetHashCode()
    {
        return (Color.GetHashCode() * 397) ^ (int)SyntaxFontStyle;
    }
}
