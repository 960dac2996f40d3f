/*
 * Immutable snapshot of a tool window's docking, tab order, size, position and visibility state;
 * every value is fixed by the constructor.
 */
using Eto.Drawing;

namespace Zenranix.Modeler.Core.Gui
{
    public class ToolWindowGeometry
    {
        public DockPosition DockPosition { get; }
        public int TabIndex { get; }
        public Size Size { get; }
        public Point Location { get; }

        public bool IsVisible { get; }
        public bool IsSelected { get; }
        public bool IsFloating { get; }


        /// <summary>
        /// Stores the arguments as given, with no checks on ranges such as a negative tab index.
        /// </summary>
        public ToolWindowGeometry(DockPosition dockPosition, int tabIndex, Size size, Point location,
            bool isVisible, bool isSelected, bool isFloating)
        {
            this.DockPosition = dockPosition;
            this.TabIndex = tabIndex;
            this.Size = size;
            this.Location = location;

            this.IsVisible = isVisible;
            this.IsSelected = isSelected;
            this.IsFloating = isFloating;
        }
    }
}
