/*
 * Detects an image format from raw bytes by trying the ImageFormatUtil checks in a fixed order:
 * PNG, JPG, BMP, GIF, SVG, then WebP. The first match decides the result. Data that matches none
 * yields MxImageFormat.Unknown, which MxImage.Check reports as an error.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Images
{
    public static class MxImageFormatProvider
    {
        public static MxImageFormat GetImageFormat(byte[] data)
        {
            if (ImageFormatUtil.IsPngImage(data))
            {
                return MxImageFormat.Png;
            }
            if (ImageFormatUtil.IsJpgImage(data))
            {
                return MxImageFormat.Jpg;
            }
            if (ImageFormatUtil.IsBmpImage(data))
            {
                return MxImageFormat.Bmp;
            }
            if (ImageFormatUtil.IsGifImage(data))
            {
                return MxImageFormat.Gif;
            }
            if (ImageFormatUtil.IsSvgImage(data))
            {
                return MxImageFormat.Svg;
            }
            if (ImageFormatUtil.IsWebpImage(data))
            {
                return MxImageFormat.Webp;
            }
            return MxImageFormat.Unknown;
        }
    }
}
