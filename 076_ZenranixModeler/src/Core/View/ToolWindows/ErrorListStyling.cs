/*
 * Registers two named Eto styles for the error list. One is a label style with default text color,
 * centered and top-aligned. The other is a stack layout style with the tool window background and
 * right-aligned contents.
 */
using Zenranix.Modeler.Theming;
using Eto.Drawing;
using Eto.Forms;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	[StylesInitializer(int.MaxValue)]
	public static class ErrorListStyling
	{
		/// <summary>
		/// Controls opt into these styles by name; only the stack layout name is public.
		/// </summary>
		internal const string TAB_ERRORS_TOOL_WINDOW_STYLE_LABEL = "TabErrorsToolWindowStyleLabel";
		public const string TAB_ERRORS_TOOL_WINDOW_STYLE_STACK_LAYOUT = "TabErrorsToolWindowStyleStackLayout";

		public static void Init()
		{
			Style.Add<Label>(TAB_ERRORS_TOOL_WINDOW_STYLE_LABEL, label =>
			{
				label.TextColor = ColorScheme.Text.Default;
				label.TextAlignment = TextAlignment.Center;
				label.VerticalAlignment = VerticalAlignment.Top;
			});

			Style.Add<StackLayout>(TAB_ERRORS_TOOL_WINDOW_STYLE_STACK_LAYOUT, stackLayout =>
			{
				stackLayout.BackgroundColor = ColorScheme.DockControl.ToolWindowBackground;
				stackLayout.HorizontalContentAlignment = HorizontalAlignment.Right;
			});
		}
	}
}
