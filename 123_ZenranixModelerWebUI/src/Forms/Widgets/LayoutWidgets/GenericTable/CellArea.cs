/*
 * Holds a rectangular block of table cells, given by its left and top index and its size.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.GenericTable
{
	public class CellArea
	{
		public CellArea(int left, int top, int width, int height)
		{
			Width = width;
			Height = height;
			Left = left;
			Top = top;
		}

		public int Width { get; set; }
		public int Height { get; set; }
		public int Left { get; set; }
		public int Top { get; set; }
		/// <summary>
		/// Right and Bottom are inclusive edges: a Left of 2 and a Width of 3 give a Right of 4.
		/// </summary>
		public int Right { get { return Left + Width - 1; } }
		public int Bottom { get { return Top + Height - 1; } }

		public override string ToString()
		{
			return string.Format("({0},{1},{2},{3})", Left, Top, Width, Height);
		}
	}
}
