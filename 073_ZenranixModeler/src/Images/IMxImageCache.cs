using System;
using System.Drawing;
using System.Runtime.Versioning;
using Zenranix.Common;
using Zenranix.Modeler.Storage.DbConnectors;
using Zenranix.Modeler.Utility;
using Eto.Drawing;

namespace Zenranix.Modeler.Images
{
    /// <summary>
    /// Marked Windows-only because System.Drawing images are supported only on Windows. Calls from
    /// other platforms get analyzer warnings.
    /// </summary>
    public interface ILegacyMxImageCache
    {
        [SupportedOSPlatform("windows")]
        System.Drawing.Image GetLegacyImage([CanBeNull] MxImage mxImage);
    }

    public interface IMxImageCache
    {
        /// <summary>
        /// Accepts a null MxImage.
        /// </summary>
        Eto.Drawing.Image GetImage([CanBeNull] MxImage mxImage);

        /// <summary>
        /// This method uses the cache to return an object of type T for a certain MxImage.
        /// When the MxImage is in the cache, it will return this value immediately.
        /// When the MxImage is not in the cache yet, it will call the valueFactory instead.
        /// The valueFactory is a function that give it the MxImage and asks to return an object of type T.
        /// </summary>
        T GetImage<T>([CanBeNull]MxImage mxImage, Func<MxImage, T> valueFactory) where T : class;
    }

    /// <summary>
    /// Unknown is first, so default(MxImageFormat) is Unknown rather than Png.
    /// </summary>
    public enum MxImageFormat
    {
        Unknown,
		Png,
        Jpg,
        Bmp,
        Gif,
        Svg,
        Webp
    }
}
