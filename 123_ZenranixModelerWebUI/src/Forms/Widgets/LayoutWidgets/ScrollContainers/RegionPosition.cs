/*
 * Positions of scroll container regions, each with a localizable label in the "Region Position"
 * context.
 */
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.ScrollContainers
{
	public enum RegionPosition
	{
		[LocalizableDescription("Top", "Region Position")] Top,

		[LocalizableDescription("Bottom", "Region Position")] Bottom,

		[LocalizableDescription("Left", "Region Position")] Left,

		[LocalizableDescription("Right", "Region Position")] Right,

		[LocalizableDescription("Center", "Region Position")] Center,

		/// <summary>
		/// Unknown is last, so adding a position before it changes its numeric value.
		/// </summary>
		[LocalizableDescription("Unknown", "Region Position")] Unknown
	}
}
