namespace Zenranix.Modeler.Theming
{
    using Eto.Drawing;
    using Zenranix.Common;

    /// <summary>
    /// Accepts null and may return null.
    /// </summary>
    public interface IImageEditor
    {
        [CanBeNull]
        Image? MakeSemiTransparent([CanBeNull] Image? image);
    }

    /// <summary>
    /// Avalonia refactor: <see cref="Eto.Drawing.Bitmap"/> has parser logic included. The underlying logic is spread as showed
    /// in <see cref="ImageParser"/>.
    /// </summary>
    public interface IImageParser
    {
        bool IsPngImage(byte[] imageData);
        bool IsJpgImage(byte[] imageData);
        bool IsBmpImage(byte[] imageData);
        bool IsGifImage(byte[] imageData);
        bool IsSvgImage(byte[] imageData);

        /// <summary>
        /// Returns null on failure, or the fallback image when errorImageOnFailure is true.
        /// </summary>
        [CanBeNull]
        Image? Parse(byte[] imageData, bool errorImageOnFailure = false);
        [CanBeNull]
        Image? Parse(string base64ImageData, bool errorImageOnFailure = false);
        [CanBeNull]
        byte[]? ToByteArray(Image? image);

        (int Width, int Height) GetPngImageSize(byte[] imageData);
    }
}
