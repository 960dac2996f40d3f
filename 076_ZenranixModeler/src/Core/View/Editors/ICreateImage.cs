using System;
using Eto.Drawing;

namespace Zenranix.Modeler.Core.View.Editors
{
    /// <summary>
    /// Defines a capability to create an image.
    /// </summary>
    public interface ICreateImage
    {
        /// <summary>
        /// Hands the image to saveImage instead of returning it.
        /// </summary>
        void CreateImage(Action<Image> saveImage);
        string GetInitialFileName();
    }
}
