using Zenranix.Modeler.Images;
using System;

namespace Zenranix.Modeler.WebUI.Deployment.Images
{
    /// <summary>
    /// ValidateColor reports whether a hex color string is usable by this implementation, for
    /// example as Draw's background color.
    /// </summary>
    public interface IDeploymentImageManager
    {
        IImageData GetImage(MxImage mxImage);

        /// <summary>
        /// Scales the provided image to the given width/height.
        /// Caller is responsible for disposing provided <see cref="IImageData"/>.
        /// </summary>
        IImageData Scale(IImageData imageData, int width, int height);

        /// <summary>
        /// Draws the provided image on a canvas with provided width/height. If the provided image is smaller than the given width/height the image will be positioned at provided x/y coordinates.
        /// </summary>
        IImageData Draw(IImageData imageData, int width, int height, float x, float y, string hexStringBackgroundColor);

        /// <summary>
        /// Save provided <see cref="IImageData"/>.
        /// Caller is responsible for disposing provided <see cref="IImageData"/>.
        /// </summary>
        void Save(IImageData imageData, string path);

        /// <summary>
        /// Determines if color provided is valid in current implementation.
        /// </summary>
        bool ValidateColor(string hexStringColor);
    }

    /// <summary>
    /// Holds disposable resources, so each instance must be disposed when no longer needed.
    /// </summary>
    public interface IImageData : IDisposable
    {
        int Width { get; }
        
        int Height { get; }
        
        int BytesPerPixel { get; }

        /// <summary>
        /// Raw pixel bytes. For tightly packed pixels the length is Width * Height * BytesPerPixel;
        /// for example, 10x10 at 4 bytes per pixel gives 400.
        /// </summary>
        byte[] ToByteArray();
    }
}
