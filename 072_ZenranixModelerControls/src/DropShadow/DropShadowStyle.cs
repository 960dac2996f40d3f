/*
 * An immutable set of drop shadow parameters: a color scheme color plus opacity, direction, depth
 * and blur, all fixed at initialization.
 */
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Controls.DropShadow
{
    public class DropShadowStyle
    {
        public ColorSchemeColor Color { get; init; }
        public double Opacity { get; init; }
        public double Direction { get; init; }
        public double Depth { get; init; }
        public double Blur { get; init; }
    }
}
