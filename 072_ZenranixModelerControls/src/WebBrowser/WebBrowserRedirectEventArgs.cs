/*
 * Lets Redirect handlers replace the target. Setting RedirectUrl, even to its current value, sets
 * Handled, while the constructor fills the field directly, so Handled starts false.
 */
using System;

namespace Zenranix.Modeler.Controls.WebBrowser
{
	public class WebBrowserRedirectEventArgs : EventArgs
    {
        private string redirectUrl;
        public bool Handled { get; private set; }

        public string RedirectUrl
        {
            get => redirectUrl;
            set
            {
                redirectUrl = value;
                Handled = true;
            }
        }

        public WebBrowserRedirectEventArgs(string redirectUrl)
        {
            this.redirectUrl = redirectUrl;
        }
	}
}
