/*
 * Fades a control in over the given time, or 300 ms by default.
 */
using Eto.Drawing;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Animations;

public class FadeInAnimation(Control control, int milliseconds = FadeInAnimation.DEFAULT_ANIMATION_DURATION) : Animation(control, milliseconds);
