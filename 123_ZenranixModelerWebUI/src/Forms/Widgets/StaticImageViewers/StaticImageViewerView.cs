using System.Drawing;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ImageViewers;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.StaticImageViewers
{
	/// <summary>
	/// View of an image: the image itself, sized as the widget says in pixels (percentages and
	/// automatic sizes take the image's own size, within the available width), or a placeholder
	/// while no image is selected.
	/// </summary>
	public class StaticImageViewerView : ConditionallyVisibleWidgetView<StaticImageViewer>
	{
		private const int PLACEHOLDER_SIZE = 32;

		private Rectangle imageRectangle;

		public StaticImageViewerView(IFormsContainerView container, StaticImageViewer widget)
			: base(container, widget)
		{
		}

		public override bool IsBlockLevelElement => false;

		private Image GetImage()
		{
			return Element.Image?.Image;
		}

		protected override Size CalculateContentSize(Graphics graphics, int maxWidth)
		{
			var image = GetImage();
			var size = image?.Size ?? new Size(PLACEHOLDER_SIZE, PLACEHOLDER_SIZE);
			var width = Element.WidthUnit == ImageSizeUnit.Pixels && Element.Width > 0 ? Element.Width : size.Width;
			var height = Element.HeightUnit == ImageSizeUnit.Pixels && Element.Height > 0 ? Element.Height : size.Height;
			if (width > maxWidth && width > 0)
			{
				// Scaled down to the available width, keeping the proportions.
				height = height * maxWidth / width;
				width = maxWidth;
			}
			return new Size(width, height);
		}

		protected override void SetContentLocation(Graphics graphics, Point location)
		{
			base.SetContentLocation(graphics, location);
			imageRectangle = new Rectangle(location, InnerRectangle.Size);
		}

		public override void Paint(Graphics graphics)
		{
			base.Paint(graphics);
			var image = GetImage();
			if (image != null)
				graphics.DrawImage(image, imageRectangle);
			else
				graphics.FillRectangle(Brushes.LightGray, imageRectangle);
		}
	}
}
