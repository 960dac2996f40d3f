using System.Drawing;

namespace Zenranix.Modeler.WebUI.Forms.ViewHelpers
{
	/// <summary>
	/// Shows an image at its own size, centred in the offered width; an image wider than that is
	/// scaled down to fit, keeping its proportions.
	/// </summary>
	public class ImageViewHelper : EmptyViewHelper
	{
		private readonly Image image;

		private Size imageSize;

		public ImageViewHelper(Image image)
		{
			this.image = image;
		}

		public override void CalculateSize(Graphics graphics, int maxWidth)
		{
			width = maxWidth;
			if (image == null || image.Width <= 0)
			{
				imageSize = Size.Empty;
			}
			else if (image.Width <= maxWidth)
			{
				imageSize = image.Size;
			}
			else
			{
				// e.g. 400x100 in a width of 200 is drawn 200x50.
				imageSize = new Size(maxWidth, image.Height * maxWidth / image.Width);
			}
			height = imageSize.Height;
		}

		public override void Paint(Graphics graphics)
		{
			base.Paint(graphics);
			if (image == null || imageSize.IsEmpty)
				return;
			graphics.DrawImage(image, new Rectangle(location.X + (width - imageSize.Width) / 2, location.Y, imageSize.Width, imageSize.Height));
		}
	}
}
