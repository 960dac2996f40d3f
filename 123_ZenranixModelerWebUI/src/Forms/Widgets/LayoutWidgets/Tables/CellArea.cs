/*
 * Describes a rectangular block of table cells by its top-left cell and its size in cells.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.Tables;

public class CellArea(int left, int top, int width, int height)
{
    public int Width { get; set; } = width;
    public int Height { get; set; } = height;
    public int Left { get; } = left;
    public int Top { get; } = top;
    /// <summary>
    /// Right and Bottom are inclusive cell indexes, so Left 2 with Width 3 gives Right 4.
    /// </summary>
    public int Right => Left + Width - 1;
    public int Bottom => Top + Height - 1;

    public override string ToString()
    {
        return $"({Left},{Top},{Width},{Height})";
    }
}
