namespace Zenranix.Modeler.WindowsShell
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.Utility.Gui;

    public partial class AboutWindow : Window
    {
        public AboutWindow(string version)
        {
            this.InitializeComponent();
            this.txtVersion.Text = "Version " + version;
            // The end year comes from the local clock at construction, so it follows the machine
            // date rather than a build date.
            this.txtCopyright.Text = string.Format("Copyright © 2005-{0} Zenranix bv", DateTime.Now.Year);
        }

        /// <summary>
        /// Handles the Click event of the lnkZenranix control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void lnkZenranix_Click(object sender, RoutedEventArgs e)
        {
            // Goes through BrowserUtil instead of opening the address directly, so whatever query
            // the helper adds is attached to the link.
            BrowserUtil.OpenUrlWithModelerQuery("http://www.vendor.example/");
        }

        /// <summary>
        /// Handles the MouseDown event of the Window control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Closes on any button, anywhere in the window, including clicks that land on the
            // hyperlinks, so the close can race their Click handlers.
            this.Close();
        }

        /// <summary>
        /// Handles the KeyDown event of the Window control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs"/> instance containing the event data.</param>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Every key closes the window, not just Escape or Enter.
            this.Close();
        }

        /// <summary>
        /// Handles the Click event of the lnkCredits control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void lnkCredits_Click(object sender, RoutedEventArgs e)
        {
            // The credits text is fixed in code and shown through the shared Dialogs helper, so it
            // is not localized.
            Dialogs.Info(
               "This product includes software developed by Jan Sample\r\n(jan.sample@mail.example, http://www.sample-software.example)." +
            "\r\n\r\n" +
            "This product includes software developed by Alex Example\r\nand Chris Example (http://relaxngcc.sf.net/).");
            
        }
    }
}
