/*
 * Holds an immutable pairing of a System.Drawing color and a font style; the one-argument
 * constructor passes FontStyle.Regular.
 */
using System.Drawing;

namespace Zenranix.Modeler.Theming
{
    public class SyntaxColoringStyle
    {
        public SyntaxColoringStyle(Color color) : this(color, FontStyle.Regular)
        {
        }
        public SyntaxColoringStyle(Color color, FontStyle fontStyle)
        {
            Color = color;
            FontStyle = fontStyle;
        }

        public Color Color { get; }
        public FontStyle FontStyle { get; }
    }
}
