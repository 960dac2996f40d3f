/*
 * Internal kinds that tell the layout how a column's width is chosen.
 */
namespace Zenranix.Modeler.UIFramework
{
    internal enum ColumnWidthKind
    {
        AutoExpand,
        SizeToContent,
        Absolute,
        ControlMargin,
        Spacing
    }
}
