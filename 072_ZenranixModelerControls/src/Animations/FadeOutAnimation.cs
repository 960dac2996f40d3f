/*
 * Fades a control out over the given time, or 300 ms by default.
 */
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Animations;

public class FadeOutAnimation(Control control, int milliseconds = FadeOutAnimation.DEFAULT_ANIMATION_DURATION) : Animation(control, milliseconds);
