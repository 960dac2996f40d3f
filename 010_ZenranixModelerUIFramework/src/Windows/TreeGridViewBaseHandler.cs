using System.Windows.Controls;
using System.Windows.Media;
using Eto.Wpf.Forms.Controls;
using Zenranix.Modeler.Controls.Tree;

namespace Zenranix.Modeler.UIFramework.Windows
{
    /// <summary>
    /// Copied from Eto framework.
    ///
    /// It is modified to address the issue that TreeGridView can't refresh
    /// the view when it's added to the container with ScrollViewer.
    ///
    /// It should be called only when it is inside TabItem of tab container,
    /// such as SelectElementForm.
    /// </summary>
    public class TreeGridViewBaseHandler
        : TreeGridViewHandler, TreeGridViewBase.ITreeGridViewBaseHandler
    {
        /// <summary>
        /// Replaces the grid created by the base handler with one that skips preview key handling.
        /// </summary>
        public TreeGridViewBaseHandler()
            => Control = new CustomEtoDataGrid
            {
                Handler = this,
                HeadersVisibility = DataGridHeadersVisibility.Column,
                AutoGenerateColumns = false,
                CanUserDeleteRows = false,
                CanUserResizeRows = false,
                CanUserAddRows = false,
                RowHeaderWidth = 0,
                SelectionMode = DataGridSelectionMode.Single,
                GridLinesVisibility = DataGridGridLinesVisibility.None,
                Background = System.Windows.SystemColors.WindowBrush
            };

        /// <summary>
        /// Assumes the DataGrid template's first child holds the ScrollViewer as its own first
        /// child. This is null before the template is applied.
        /// </summary>
        ScrollViewer ScrollViewer
            => VisualTreeHelper.GetChild(VisualTreeHelper.GetChild(Control, 0), 0) as ScrollViewer;

        /// <summary>
        /// Uses the viewport width, so a visible vertical scrollbar is excluded. This throws if
        /// ScrollViewer is null.
        /// </summary>
        public double ClientWidth => ScrollViewer.ViewportWidth;
    }
}
