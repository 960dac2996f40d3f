/*
 * Pairs an image with an icon size and stores that size's width and height for display.
 */
using System;
using Eto.Drawing;

namespace Zenranix.Modeler.Theming {

    public class Icon : IDisposable {

        public Icon(Image image, IconSize iconSize)
        {
            Image = image;
            IconSize = iconSize;
            var size = IconSize.ToSize();
            DisplayWidth = size.Width;
            DisplayHeight = size.Height;
        }

        public Image Image { get; }
        public IconSize IconSize { get; }
        public int DisplayWidth { get; }
        public int DisplayHeight { get; }

        /// <summary>
        /// Disposing the icon also disposes its image, so the icon owns it.
        /// </summary>
        public void Dispose()
        {
            Image?.Dispose();
        }
    }
}
