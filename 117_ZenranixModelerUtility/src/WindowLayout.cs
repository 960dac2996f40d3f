namespace Zenranix.Modeler.Utility
{
    /// <summary>
    /// DockLayout is not set by the constructor and stays null until assigned, so a freshly built
    /// layout carries no docking data.
    /// </summary>
    public class WindowLayout
    {
        /// <summary>
        /// The value for the left property.
        /// </summary>
        public int Left { get; set; }

        /// <summary>
        /// The value for the top property.
        /// </summary>
        public int Top { get; set; }

        /// <summary>
        /// The value for the width property.
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// The value for the height property.
        /// </summary>
        public int Height { get; set; }

        /// <summary>
        /// Determines whether the layout window is maximized.
        /// </summary>
        public bool IsMaximized { get; set; }

        /// <summary>
        /// The docking layout as an XML document
        /// </summary>
        public string DockLayout { get; set; }

        public WindowLayout(int left, int top, int width, int height, bool isMaximized)
        {
            Left = left;
            Top = top;
            Width = width;
            Height = height;
            IsMaximized = isMaximized;
        }
    }
}
