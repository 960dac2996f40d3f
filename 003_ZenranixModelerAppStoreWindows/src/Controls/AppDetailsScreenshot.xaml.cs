/*
 * Shows one screenshot; a left click opens the same image in an ImagePopup, shown through
 * WpfDialogUtils with 600 and 600 as its size.
 */
using System.Windows;
using System.Windows.Input;
using Zenranix.Modeler.Core.View.Windows.MainWindow;

namespace Zenranix.Modeler.AppStore.Windows.Controls
{
    public partial class AppDetailsScreenshot
    {
        private readonly MxScreenshot screenshot;

        public AppDetailsScreenshot(MxScreenshot screenshot)
        {
            InitializeComponent();

            this.screenshot = screenshot;
            imgImage.Source = screenshot.Image;
        }

        private void imgLogo_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            WpfDialogUtils.ShowDialog(new ImagePopup(screenshot.Image), 600, 600);
        }
    }
}
