/*
 * Registers the main window's Eto style under MAIN_WINDOW_STYLE, setting a 300 by 300 minimum size
 * and the dock control background color.
 */
using Eto;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Core.View.MainWindow;

[StylesInitializer(int.MaxValue)]
public static class MainWindowStyling
{
	public static void Init()
	{
		Style.Add<Window>(MAIN_WINDOW_STYLE, window =>
		{
			window.MinimumSize = new Size(300, 300);
			window.BackgroundColor = ColorScheme.DockControl.Background;
		});
	}

	public const string MAIN_WINDOW_STYLE = "MainWindowStyle";
	public const int MAIN_MENU_VERTICAL_OFFSET = 4;
}
