using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ImageViewers
{
	internal class ImageViewerSizeUnitsConversion : OneTimeConversionBase
	{
		public override string Name
		{
			get
			{
				// This name differs from the class name; keep it as it is so the conversion keeps
				// its identity.
				return "ImageWidgetSizeUnitsConversion";
			}
		}

		public override void Convert(IProject project)
		{
			foreach (IImageWidget imageWidget in project.GetAllStorageObjects<IImageWidget>())
			{
				// A width of zero becomes automatic sizing, and any other value is read as pixels;
				// for example Width 0 gives Auto and Width 120 gives Pixels.
				imageWidget.WidthUnit = (imageWidget.Width == 0) ? ImageSizeUnit.Auto : ImageSizeUnit.Pixels;
				imageWidget.HeightUnit = (imageWidget.Height == 0) ? ImageSizeUnit.Auto : ImageSizeUnit.Pixels;
				// Converted images start as non-responsive.
				imageWidget.Responsive = false;
			}
		}
	}
}
