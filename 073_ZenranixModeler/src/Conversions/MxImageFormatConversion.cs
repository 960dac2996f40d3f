using Zenranix.Modeler.Core;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Conversions
{
    /// <summary>
    /// Images stored before they had a format carry the default Unknown format; this gives each of
    /// them the format that its image data has.
    /// </summary>
    public class MxImageFormatConversion : OneTimeConversionBase
    {
        public override string Name
        {
            get
            {
                return "MxImageFormatConversion";
            }
        }

        public override void Convert(IProject project)
        {
            foreach (var image in project.GetAllStorageObjects<MxImage>())
            {
                if (image.ImageFormat == MxImage.DEFAULT_IMAGE_FORMAT && image.ImageData != null)
                {
                    image.ImageFormat = MxImageFormatProvider.GetImageFormat(image.ImageData);
                }
            }
        }
    }
}
