/*
 * DataGridView that is always double-buffered and, after the base background paint, draws
 * BackgroundImage once, centred in the empty area below the rows.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Zenranix.Modeler.Utility.Grids
{
	public class ThemedDataGridView : DataGridView
	{
		protected override bool DoubleBuffered
		{
			get { return true; }
		}

		protected override void PaintBackground(Graphics graphics, Rectangle clipBounds, Rectangle gridBounds)
		{
			base.PaintBackground(graphics, clipBounds, gridBounds);

			var backgroundImage = BackgroundImage;
			if (backgroundImage == null)
				return;

			const int padding = 2;
			// Height of the rows; together with the header and padding it marks the top of the
			// free area.
			var rowsHeight = Rows.GetRowsHeight(DataGridViewElementStates.None);
			var y = rowsHeight + ColumnHeadersHeight + padding;
			// Example: a 400×300 grid with a 25-pixel header, 100 pixels of rows and a 64×64 image
			// gives y = 127, x = 168 and a top of 127 + (300 - 127 - 64) / 2 = 181.
			var imageRectangle = new Rectangle(
				x: (gridBounds.Width - backgroundImage.Width)/2,
				y: y + (gridBounds.Height - y - backgroundImage.Height)/2,
				width: backgroundImage.Width,
				height: backgroundImage.Height
			);
			graphics.DrawImage(BackgroundImage, imageRectangle);
		}
	}
}
