/*
 * A window showing one image that closes on a left click on the image or on the window itself.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace Zenranix.Modeler.AppStore.Windows.Controls
{
    public partial class ImagePopup
    {
        public ImagePopup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The parameterless constructor leaves the image empty; this one sets it.
        /// </summary>
        public ImagePopup(BitmapImage image)
        {
            InitializeComponent();

            imgImage.Source = image;
        }

        private void imgImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Close();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Close();
        }
    }
}
