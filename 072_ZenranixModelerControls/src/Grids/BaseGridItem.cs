/*
 * Gives grid items default cell background and text colors from the color scheme. IsReadOnly and
 * ToolTipText keep their default values unless a subclass overrides them.
 */
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Controls.Grids;

public class BaseGridItem : ViewModel, IGridItem
{
    public virtual bool IsReadOnly { get; }
    public virtual string ToolTipText { get; }
    public virtual ColorSchemeColor BackgroundColor { get; set; } = ColorScheme.Controls.Grid.CellBackgroundDefault;
    public virtual ColorSchemeColor TextColor { get; set; } = ColorScheme.Text.Default;
}
