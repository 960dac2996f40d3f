using Zenranix.Modeler.Common;
using Zenranix.Modeler.Images;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Deployment.Images;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Zenranix.Modeler.WebUI.Util
{
    public static class IconUtil
    {
        public static void WriteIco(Stream stream, IList<IImageData> images)
        {
            // The data is serialized once per index; ElementAt re-runs the lazy Select each time,
            // calling ToByteArray again.
            IEnumerable<byte[]> imagesData = images.Select(i => i.ToByteArray());

            using (var writer = new BinaryWriter(stream))
            {
                // Reserved, MUST be 0
                writer.Write((ushort)0);
                // File type: 1 = ico
                writer.Write((ushort)1);
                // Number of images
                writer.Write((ushort)images.Count);

                // Offset of the first image data part, right after the headers
                int imageDataOffset = 6 + 16 * images.Count;
                images.ForEach((image, index) =>
                {
                    // The length written in the entry must match the bytes written later, which
                    // holds only if ToByteArray returns the same bytes on every call.
                    byte[] imageData = imagesData.ElementAt(index);

                    // Sizes go through GetSize because the field is a single byte.
                    writer.Write((byte)GetSize(image.Width));
                    writer.Write((byte)GetSize(image.Height));
                    // Number of colors, will be 0 for no palette/PNG images
                    writer.Write((byte)0);
                    // Reserved; MUST be 0
                    writer.Write((byte)0);
                    // Image planes (for BMP)
                    writer.Write((ushort)1);
                    // Image bits per pixel (for BMP)
                    writer.Write((ushort)image.BytesPerPixel);
                    // Length of the image data
                    writer.Write((uint)imageData.Length);
                    // Offset of the image data part
                    writer.Write((uint)imageDataOffset);

                    // Offsets accumulate in image order, so the data must be written below in that
                    // same order.
                    imageDataOffset += imageData.Length;
                });

                // Image data follows all directory entries; the writer disposes the stream when it
                // closes.
                imagesData.ForEach(writer.Write);
            }
        }

        internal static int GetSize(int size)
        {
            // Sizes above 256 cannot be encoded in one byte, so they are rejected.
            if (size > 256)
            {
                throw new ArgumentException("Image size can not be larger than 256x256");
            }

            // In the icon format 0 means 256; for example, 256 is written as 0 and 48 as 48.
            return size == 256 ? 0 : size;
        }
    }
}
