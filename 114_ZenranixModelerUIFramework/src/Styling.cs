/*
 * Registers a named Eto style that gives a UIFrameworkControl a minimum width of 600. The class
 * carries the StylesInitializer attribute and exposes Init to do the registration.
 */
using Eto.Drawing;
using Eto;
using Eto.Forms;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.UIFramework
{
    [StylesInitializer]
    public static class Styling
    {
        public const string UIFRAMEWORK_TABBED_EDITOR_STYLE = "UIFrameworkTabbedEditorStyle";

        /// <summary>
        /// Zero height sets no vertical minimum.
        /// </summary>
        private static readonly Size minimumViewportSize = new Size(600, 0);

        public static void Init()
        {
            Style.Add<UIFrameworkControl>(UIFRAMEWORK_TABBED_EDITOR_STYLE, (UIFrameworkControl panel) => { panel.MinimumSize = minimumViewportSize; });
        }
    }
}
