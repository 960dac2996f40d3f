/*
 * Registers the named Eto styles used by tool windows. The disabled panel gets 30 pixels of top
 * padding and the tool-window background, and the disabled label gets the default text color with
 * centered text. The tool-window stack layout gets the same background as the panel.
 */
using Eto;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	[StylesInitializer]
	public static class ToolWindowStyling
	{
		public const string TOOL_WINDOW_DISABLED_PANEL_STYLE = "ToolWindowDisabledPanelStyle";
		public const string TOOL_WINDOW_DISABLED_LABEL_STYLE = "ToolWindowDisabledLabelStyle";
		public const string TOOL_WINDOW_STYLE = "ToolWindowStyle";

		public static void Init()
		{
			Style.Add<Panel>(TOOL_WINDOW_DISABLED_PANEL_STYLE, panel =>
			{
				panel.Padding = new Padding(0, 30, 0, 0);
				panel.BackgroundColor = ColorScheme.DockControl.ToolWindowBackground;
			});

			Style.Add<Label>(TOOL_WINDOW_DISABLED_LABEL_STYLE, label =>
			{			
				label.TextColor = ColorScheme.Text.Default;
				label.TextAlignment = TextAlignment.Center;
			});

			Style.Add<StackLayout>(TOOL_WINDOW_STYLE, stackLayout =>
			{
				stackLayout.BackgroundColor = ColorScheme.DockControl.ToolWindowBackground;
			});
		}
	}
}
