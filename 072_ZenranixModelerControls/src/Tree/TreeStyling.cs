namespace Zenranix.Modeler.Controls.Tree
{
    using Eto;
    using Eto.Drawing;
    using Eto.Forms;
    using Zenranix.Modeler.Theming;

    /// <summary>
    /// Registered with the highest priority value, so these styles are set up in the order the
    /// styles initializer gives that value.
    /// </summary>
    [StylesInitializer(int.MaxValue)]
    public static class TreeStyling
    {
        /// <summary>Use to attach styles on instances of <see cref="TreeControl"/></summary>
        public const string TREE_STYLE = "TreeStyle";

        /// <summary>Used for default layout of the TreeColumn</summary>
        public const string TREE_COLUMN_STYLE_LAYOUT = "TreeColumnStyleLayout";

        /// <summary>Use to style the width and height of icons</summary>
        public const string TREE_COLUMN_STYLE_ICON = "TreeColumnStyleIcon";

        /// <summary>Use to give padding between the icon and text</summary>        
        public const string TREE_COLUMN_STYLE_ICON_TEXT = "TreeColumnStyleIconText";

        /// <summary>Use to give padding between the checkbox, icon and text</summary>        
        public const string TREE_COLUMN_STYLE_CHECKBOX_ICON_TEXT = "TreeColumnStyleCheckBoxIconText";

        /// <summary>
        /// Style keys used by tree columns; they are passed as strings, so changing a value
        /// detaches every control that uses the old key.
        /// </summary>
        public const string TREE_COLUMN_STYLE_LINK = "TreeColumnStyleLink";
        public const string TREE_COLUMN_STYLE_TEXT_BOX_WRAP = "TreeColumnStyletTextBoxWrap";
        public const string TREE_COLUMN_STYLE_TEXT_BOX_NO_WRAP = "TreeColumnStyletTextBoxNoWrap";

        /// <summary>
        /// Each row's layout is given this fixed height in pixels.
        /// </summary>
        public const int TREE_ITEM_HEIGHT = 28;

        /// <summary>
        /// Horizontal padding on both sides of each row layout.
        /// </summary>
        public const int TREE_COLUMN_PADDING = 3;

        public static void Init()
        {
            Style.Add<StackLayout>(TREE_COLUMN_STYLE_LAYOUT, stackLayout =>
            {
                stackLayout.Orientation = Orientation.Horizontal;
                stackLayout.VerticalContentAlignment = VerticalAlignment.Center;
                stackLayout.Height = TREE_ITEM_HEIGHT;
                stackLayout.Padding = new Padding(TREE_COLUMN_PADDING, 0);
            });

            Style.Add<ImageView>(TREE_COLUMN_STYLE_ICON, imageView =>
            {
                imageView.Width = Styling.DEFAULT_ICON_SIZE;
                imageView.Height = Styling.DEFAULT_ICON_SIZE;
            });

            // Adds 6 pixels on the right between icon and text.
            Style.Add<Panel>(TREE_COLUMN_STYLE_ICON_TEXT, panel => panel.Padding = new Padding(0, 0, 6, 0));
            // Adds 4 more pixels on the left to leave room after the checkbox.
            Style.Add<Panel>(TREE_COLUMN_STYLE_CHECKBOX_ICON_TEXT, panel => panel.Padding = new Padding(4, 0, 6, 0));
        }
    }
}
