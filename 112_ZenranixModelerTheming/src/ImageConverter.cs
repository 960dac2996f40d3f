using System.IO;

namespace Zenranix.Modeler.Theming
{
    /// <summary>
    /// Converts images between System.Drawing (the WinForms resources) and Eto.Drawing (the Eto controls),
    /// through PNG-encoded bytes so transparency is kept.
    /// </summary>
    public static class ImageConverter
    {
        public static Eto.Drawing.Image ToEtoImage(this System.Drawing.Image image)
        {
            if (image == null)
                return null;

            using var stream = new MemoryStream();
            image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            stream.Position = 0;
            return new Eto.Drawing.Bitmap(stream);
        }

        public static System.Drawing.Image ToSystemImage(this Eto.Drawing.Image image)
        {
            if (image == null)
                return null;

            var bitmap = image as Eto.Drawing.Bitmap ?? new Eto.Drawing.Bitmap(image);
            // The System.Drawing image reads from the stream for its whole life, so the stream stays open.
            var stream = new MemoryStream(bitmap.ToByteArray(Eto.Drawing.ImageFormat.Png));
            return System.Drawing.Image.FromStream(stream);
        }
    }
}
