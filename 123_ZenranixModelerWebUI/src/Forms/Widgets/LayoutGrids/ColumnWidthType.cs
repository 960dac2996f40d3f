/*
 * Lists three column width modes: automatic, fixed, or fitted to content.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutGrids
{
    internal enum ColumnWidthType
    {
        Auto,
        Fixed,
        FitToContent
    }
}
