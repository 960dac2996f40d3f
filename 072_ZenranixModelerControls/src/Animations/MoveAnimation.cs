/*
 * Moves a control by the offset in By over the given time, or 300 ms by default.
 */
using Eto.Drawing;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Animations;

public class MoveAnimation(Control control, Point by, int milliseconds = MoveAnimation.DEFAULT_ANIMATION_DURATION) : Animation(control, milliseconds)
{
    public Point By { get; } = by;
}
