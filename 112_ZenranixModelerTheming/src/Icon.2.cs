/*
 * Pairs an image with a named icon size. The display width and height come from that size, not
 * from the image's own pixels, and disposing the icon disposes the image too.
 */
using System;
using Eto.Drawing;
using Zenranix.Common;

namespace Zenranix.Modeler.Theming
{
    public class Icon : IDisposable
    {
        public Icon([NotNull] Image image, IconSize iconSize)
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

        public void Dispose()
        {
            // The icon owns its image, so callers must not use Image after disposing the icon.
            Image?.Dispose();
        }
    }
}
