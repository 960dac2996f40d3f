/*
 * Code-behind for a popup window that hosts a ScreenshotLayoutContainer built for one app id.
 */
using System.Windows;

namespace Zenranix.Modeler.WindowsShell
{
    /// <summary>
    /// Interaction logic for LayoutPopup.xaml
    /// </summary>
    public partial class LayoutPopup : Window
    {
        public LayoutPopup(string appId, int baseHeight)
        {
            InitializeComponent();
            // The window is sized from baseHeight, 60 taller and 120 wider. For example,
            // baseHeight 400 gives a window 460 high and 520 wide.
            Height = baseHeight + 60;
            Width = baseHeight + 120;

            var screenshotContainer = new ScreenshotLayoutContainer(appId, baseHeight);
            layoutPanel.Children.Add(screenshotContainer);
        }

        /// <summary>
        /// Closes the popup on the mouse-down event this handler receives.
        /// </summary>
        private void Close_OnMouseDown(object sender, RoutedEventArgs routedEventArgs)
        {
            this.Close();
        }
    }
}
