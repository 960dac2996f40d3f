/*
 * Model enum for a transition direction with signed values: Backward -1, None 0, Forward 1.
 */
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.MicroflowButtons
{
	[ModelEnum(Namespaces.Forms, "TransitionDirection")]
	public enum TransitionDirection
	{
		None = 0,
        Backward = -1,
        Forward = 1
	}
}
