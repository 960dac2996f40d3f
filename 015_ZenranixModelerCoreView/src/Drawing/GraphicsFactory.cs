/*
 * A service that hands out IGraphics wrappers, either around an existing Eto Graphics or around
 * graphics drawn onto a bitmap.
 */
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Drawing
{
	[Service]
	internal class GraphicsFactory : IGraphicsFactory
	{
		public IGraphics Create(global::Eto.Drawing.Graphics graphics)
		{
			return new Graphics(graphics);
		}

		public IGraphics Create(ITabbedEditor control)
		{
			// The editor argument is not read. A fixed 1000×1000 24-bit bitmap provides a drawing
			// and measuring surface that is not tied to any control.
			Bitmap bitmap = new Bitmap(new Size(1000, 1000), PixelFormat.Format24bppRgb);
			return FromImage(bitmap);
		}

		public IGraphics FromImage(Bitmap bitmap)
		{
			return Create(new global::Eto.Drawing.Graphics(bitmap));
		}
	}
}
