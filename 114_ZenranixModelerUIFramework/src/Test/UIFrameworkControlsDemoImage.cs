/*
 * Draws one 500x500 bitmap in code and adds it twice, at 100x100 and 50x50, to show that the given
 * width and height scale the image on screen.
 */
using Eto.Drawing;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.UIFramework.Test
{
	public class UIFrameworkControlsDemoImage : IComponentTest
	{
		public void CollectControls(IGroup grp)
		{
			grp.AddLabel("Images can be added specifying a width and height");
			grp.AddLabel("Here's an example of the same 500x500 pixels image, scaled down to two different sizes on screen:");

			var img = CreateBitmap();

			grp.AddLabel("100x100");
			grp.AddImage(img, 100, 100);
			grp.AddLabel("50x50");
			grp.AddImage(img, 50, 50);
		}

		/// <summary>
		/// Paints nested squares: red fills all 500x500, green covers 100 to 400 on both axes, and
		/// blue covers 200 to 300, so all three share the bitmap's centre.
		/// </summary>
		static Bitmap CreateBitmap()
		{
			var bmp = new Bitmap(500, 500, PixelFormat.Format24bppRgb);
			
			using (var graphics = new Graphics(bmp))
			{
				graphics.FillRectangle(Colors.Red, 0, 0, 500, 500);
				graphics.FillRectangle(Colors.Green, 100, 100, 300, 300);
				graphics.FillRectangle(Colors.Blue, 200, 200, 100, 100);
			}

			return bmp;
		}
	}
}
