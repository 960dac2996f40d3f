/*
 * Registers a named Eto style for vertically oriented splitters: an 18-pixel splitter bar, no
 * fixed panel, and a 20-pixel minimum for both panels.
 */
using Eto;
using Eto.Forms;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.UIFramework
{
    [StylesInitializer(int.MaxValue)]
    public static class SplitContainerStyling
    {
        public const string SPLIT_CONTAINER_STYLE = "SplitContainerStyle";

        public const double SPLITTER_DRAG_HANDLE_HEIGHT = 2d;

        private const int SPLITTER_HEIGHT = 18;
        private const int MINIMUM_CONTROL_HEIGHT = 20;

        public static void Init()
        {
            Eto.Style.Add<Splitter>(SPLIT_CONTAINER_STYLE, splitter =>
            {
                splitter.Orientation = Orientation.Vertical;
                // With vertical orientation the panels stack top to bottom, so SplitterWidth sets
                // the bar's vertical thickness.
                splitter.SplitterWidth = SPLITTER_HEIGHT;
                splitter.FixedPanel = SplitterFixedPanel.None;
                splitter.Panel1MinimumSize = MINIMUM_CONTROL_HEIGHT;
                splitter.Panel2MinimumSize = MINIMUM_CONTROL_HEIGHT;
            });
        }
    }
}
