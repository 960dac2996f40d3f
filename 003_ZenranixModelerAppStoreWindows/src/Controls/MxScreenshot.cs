/*
 * Holds one screenshot bitmap, fixed at construction since Image has only a getter.
 */
using System.Windows.Media.Imaging;

namespace Zenranix.Modeler.AppStore.Windows.Controls
{
    public class MxScreenshot
    {
        public MxScreenshot(BitmapImage image)
        {
            Image = image;
        }

        public BitmapImage Image { get; }
    }
}
