/*
 * Scroll container toggle modes, registered via ModelEnum as "ToggleMode"; None is the default,
 * and the two ShrinkContent values differ only in initial state.
 */
using System.ComponentModel;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.ScrollContainers
{
	[ModelEnum(Namespaces.Forms, "ToggleMode")]
	public enum ToggleMode
	{
		None,
		PushContentAside,
		SlideOverContent,

		[Description("Shrink content (initially open)")]
		ShrinkContentInitiallyOpen,

		[Description("Shrink content (initially closed)")]
		ShrinkContentInitiallyClosed
	}
}
