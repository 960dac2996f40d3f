/*
 * Declares the text drawing and measuring calls that a platform-specific handler supplies. Both
 * calls take this namespace's StringFormat, and MeasureString also takes a width and a
 * pixels-per-DIP value.
 */
using Eto.Drawing;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Core.View.Drawing
{
	/// <summary>
	/// Graphics interop interface for WindowsForms specific methods
	/// </summary>
	public interface IGraphicsHandler
	{
		void DrawString(global::Eto.Drawing.Graphics graphics, string text, Font font, SolidBrush brush, RectangleF rectangle, [NotNull] StringFormat format);
		SizeF MeasureString(Font font, string text, float width, [NotNull] StringFormat format, double pixelsPerDip);
    }
}
