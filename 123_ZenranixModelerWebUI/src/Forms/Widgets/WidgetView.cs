/*
 * Holds the RenderCompact key as one shared constant, so callers do not repeat the literal.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets
{
	public static class WidgetView
	{
		public const string RENDER_COMPACT = "RenderCompact";
	}
}
