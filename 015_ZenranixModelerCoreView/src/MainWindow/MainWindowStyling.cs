/*
 * Registers the two named Eto styles that MainWindow applies: a 300x300 minimum size for the form
 * and the colour scheme's dock background for the content stack. Init must run before those style
 * names are used.
 */
using Eto;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Theming;


namespace Zenranix.Modeler.Core.View.MainWindow
{
    [StylesInitializer]
    public static class MainWindowStyling
    {
        public const string MAIN_WINDOW_STYLE = "MainWindowStyle";
        public const string DOCK_CONTROL_STYLE = "DockControlStyle";
        public static void Init()
        {
            Style.Add<Window>(MAIN_WINDOW_STYLE, window =>
            {
                window.MinimumSize = new Size(300, 300);
            });

            Style.Add<StackLayout>(DOCK_CONTROL_STYLE, stackLayout =>
            {
                stackLayout.BackgroundColor = ColorScheme.Background.DockControl;
            });
        }
    }
}
