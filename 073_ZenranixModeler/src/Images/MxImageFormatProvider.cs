using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Images
{
    public static class MxImageFormatProvider
    {
        /// <summary>
        /// Formats are tried in a fixed order and the first match wins. Data that matches none
        /// gives Unknown, which MxImage.Check reports as an error.
        /// </summary>
        public static MxImageFormat GetImageFormat(byte[] data)
        {
            if (data.IsPngImage())
            {
                return MxImageFormat.Png;
            }
            if (data.IsJpgImage())
            {
                return MxImageFormat.Jpg;
            }
            if (data.IsBmpImage())
            {
                return MxImageFormat.Bmp;
            }
            if (data.IsGifImage())
            {
                return MxImageFormat.Gif;
            }
            if (data.IsSvgImage())
            {
                return MxImageFormat.Svg;
            }
            if (data.IsWebpImage())
            {
                return MxImageFormat.Webp;
            }
            return MxImageFormat.Unknown;
        }
    }
}
