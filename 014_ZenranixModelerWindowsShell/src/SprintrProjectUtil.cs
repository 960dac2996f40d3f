/*
 * An extension method that gives a project's image as a WPF image source. It decodes the project's
 * base64 text when there is some. Otherwise it returns one shared logo built from resources.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using Zenranix.Modeler.SprintrConnector;

namespace Zenranix.Modeler.WindowsShell {
    public static class SprintrProjectUtil {
        /// <summary>
        /// Built once, when the type first loads, by turning the resource bitmap's GDI handle into
        /// a WPF bitmap source.
        /// </summary>
        private static readonly ImageSource defaultTeamServerLogo = Imaging.CreateBitmapSourceFromHBitmap(
            Properties.Resources.TeamServerLogo.GetHbitmap(),
            IntPtr.Zero,
            Int32Rect.Empty,
            BitmapSizeOptions.FromEmptyOptions());

        public static ImageSource GetImageSource(this ISprintrProject sprintrProject) {
            if (string.IsNullOrEmpty(sprintrProject.Base64Image)) {
                return defaultTeamServerLogo;
            }
            BitmapImage img = new BitmapImage();
            img.BeginInit();
            // Text that is not valid base64 makes FromBase64String throw, and this method does not
            // catch it.
            img.StreamSource = new MemoryStream(Convert.FromBase64String(sprintrProject.Base64Image));
            img.EndInit();
            return img;
        }
    }
}
