using System.Drawing;
using QRCoder;

namespace Zenranix.Modeler.WebUI.ProgressiveWebApp
{
    /// <summary>
    /// Makes the square QR code images of the View on Your Device dialog, each of the size given
    /// (in pixels), through the QRCoder package.
    /// </summary>
    public class QRCodeFactory
    {
        private readonly int size;

        public QRCodeFactory(int size)
        {
            this.size = size;
        }

        public int GetSize() => size;

        public Image GetQRCode(string text)
        {
            using (var generator = new QRCodeGenerator())
            using (var data = generator.CreateQrCode(text, QRCodeGenerator.ECCLevel.M))
            {
                var png = new PngByteQRCode(data).GetGraphic(System.Math.Max(1, size / data.ModuleMatrix.Count));
                using (var stream = new MemoryStream(png))
                using (var image = Image.FromStream(stream))
                    return new Bitmap(image, size, size);
            }
        }
    }
}
