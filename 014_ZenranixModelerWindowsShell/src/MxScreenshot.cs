/*
 * Pairs a loaded image with the text of the URI it was created from.
 */
using System.Windows.Media.Imaging;

namespace Zenranix.Modeler.WindowsShell
{
    public class MxScreenshot
    {
        private readonly BitmapImage image;
        private readonly string uri;

        public MxScreenshot(BitmapImage image)
        {
            this.image = image;
            // The URI text is read once, here. A null image or a null UriSource throws at
            // construction, so pass an image built from a URI, as ImageUrlUtil.FromUrl makes.
            this.uri = image.UriSource.ToString();
        }

        public BitmapImage Image
        {
            get
            {
                return image;
            }
        }

        public string Uri
        {
            get
            {
                return uri;
            }
        }
    }
}
