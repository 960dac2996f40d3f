/*
 * Describes one animation: the control to animate and its duration in milliseconds, both fixed
 * once a derived type calls the protected constructor.
 */
using Eto.Drawing;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Animations;

public class Animation
{
    protected const int DEFAULT_ANIMATION_DURATION = 300;

    protected Animation(Control control, int milliseconds)
    {
        Control = control;
        Milliseconds = milliseconds;
    }

    public Control Control { get; }
    public int Milliseconds { get; }
}
