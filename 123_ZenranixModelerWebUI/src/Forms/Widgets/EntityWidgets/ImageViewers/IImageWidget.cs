/*
 * Image widget settings: a client action, width and height, each with its own unit, and a
 * responsive flag; it also implements IExportImage.
 */
using Zenranix.Common;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Exporter;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ImageViewers
{
	public interface IImageWidget : IWidget, IExportImage
	{
		ClientAction Action { get; set; }

		/// <summary>
		/// Getter marked as used implicitly, so finding no direct callers does not mean it is
		/// unused.
		/// </summary>
		ImageSizeUnit WidthUnit { [UsedImplicitly] get; set; }

		ImageSizeUnit HeightUnit { [UsedImplicitly] get; set; }

		int Width { get; set; }

		int Height { get; set; }

		bool Responsive { [UsedImplicitly] get; set; }
	}
}
