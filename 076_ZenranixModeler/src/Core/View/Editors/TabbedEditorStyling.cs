/*
 * Registers two Eto styles by name, each setting a background colour from the colour scheme. One
 * applies to scrollables, the other to panels. TabbedEditor applies TABBED_EDITOR_STYLE in its
 * constructor.
 */
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Core.View.Editors
{
    [StylesInitializer(int.MaxValue)]
    public static class TabbedEditorStyling
    {
        public const string CANVAS_STYLE = "CanvasStyle";
        public const string TABBED_EDITOR_STYLE = "TabbedEditorStyle";

        public static void Init()
        {
            Style.Add<Scrollable>(CANVAS_STYLE, scrollable => scrollable.BackgroundColor = ColorScheme.DockControl.CanvasEditorBackground);
            Style.Add<Panel>(TABBED_EDITOR_STYLE, panel => panel.BackgroundColor = ColorScheme.DockControl.TabbedEditorBackground);
        }
    }
}
