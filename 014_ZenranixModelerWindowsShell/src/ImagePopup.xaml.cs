/*
 * Displays an image in its own window and closes on any left click, whether on the image or
 * elsewhere in the window.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace Zenranix.Modeler.WindowsShell
{
	public partial class ImagePopup : Window
	{
		/// <summary>
		/// Leaves the image source unset.
		/// </summary>
		public ImagePopup()
		{
			InitializeComponent();
		}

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
