/*
 * Shows the sign-in dialog: a window fitted to the screen's working area at a fixed aspect ratio,
 * with a banner on the left and an embedded browser on the right. The browser opens the redirect
 * handler's URL and passes every redirect to the handler, which may rewrite it. String messages
 * from the page update settings, reload, open proxy settings, close the form or open the support
 * site. Proxy credentials are read from settings and decrypted, then applied both when the browser
 * is built and on each reload.
 */
using System;
using System.Security;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Controls.WebBrowser;
using Zenranix.Modeler.Core.View;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.WebView;
using Zenranix.Modeler.UserManagement.Properties;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.Gui;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.UserManagement
{
    public class SignInForm : ForceShowForm, ISignInForm
    {
        private const int CLIENT_WIDTH = 906;
        private const int CLIENT_HEIGHT = 688;
        private const int BANNER_WIDTH = 440;
        private const int BANNER_HEIGHT = 672;
        /// <summary>
        /// The banner keeps these shares of the client size, 440/906 ≈ 0.486 and 672/688 ≈ 0.977,
        /// so it shrinks when the window is scaled down.
        /// </summary>
        private const float BANNER_WIDTH_RATIO = (float)BANNER_WIDTH / CLIENT_WIDTH;
        private const float BANNER_HEIGHT_RATIO = (float)BANNER_HEIGHT / CLIENT_HEIGHT;
        private const int WEB_BROWSER_WIDTH = 360;
        private const int WEB_BROWSER_HEIGHT = 672;

        private readonly Image zenranix9Banner = Resources.Zenranix9Banner.ToEtoImage();

        private readonly bool enableDevTools;

        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IProxySettingsDialogFactory proxySettingsDialogFactory;
        private readonly IUrlOpener urlOpener;
        private readonly IWindowFlasher windowFlasher;

        /// <summary>
        /// Client size last chosen by AdjustWindow; the SizeChanged handler compares the window
        /// size against it to decide whether to refit and rebuild the layout.
        /// </summary>
        private Size currentSize;

        private WebBrowser _webBrowser;

        private string ProxyUserName => modelerSettingsManager.Settings.ProxyUserName;
        /// <summary>
        /// Decrypted again on each read, so a password changed in the proxy dialog is picked up by
        /// Reload.
        /// </summary>
        private SecureString ProxyPassword => CredentialProtection.DecryptToSecureString(modelerSettingsManager.Settings.EncryptedProxyPassword);

        /// <summary>
        /// Built on first access, during the first layout; later layout rebuilds reuse this
        /// instance, so its event handlers are attached only once.
        /// </summary>
        private WebBrowser WebBrowser => _webBrowser ??= BuildWebBrowser();

        public AuthorizeRedirectHandler AuthorizeRedirectHandler { get; }

        public SignInForm(AuthorizeRedirectHandler authorizeRedirectHandler, IOptionProvider optionProvider,
                IModelerSettingsManager modelerSettingsManager, IProxySettingsDialogFactory proxySettingsDialogFactory,
                IUrlOpener urlOpener, IWindowFlasher windowFlasher)
        {
            // Browser dev tools are enabled only when the command-line option is present.
            enableDevTools = optionProvider.Options.IsOptionSpecified<ChromeDevToolsOption>();

            AuthorizeRedirectHandler = authorizeRedirectHandler;
            this.modelerSettingsManager = modelerSettingsManager;
            this.proxySettingsDialogFactory = proxySettingsDialogFactory;
            this.urlOpener = urlOpener;
            this.windowFlasher = windowFlasher;

            // Must run after every field is set, because building the layout creates the browser,
            // and that reads the redirect handler, the dev-tools flag and the proxy settings.
            InitializeComponent();
        }

        /// <summary>
        /// Fits the start size into the working area without ever enlarging it, keeping the start
        /// aspect ratio and rounding up. For 906x688 (ratio ≈ 1.317) on an 800x1000 area, the
        /// height stays 688 and the width becomes about 906; that is more than 800, so the width is
        /// set to 800 and the height to ceil(800/1.317) = 608.
        /// </summary>
        private Size ScaleToFitScreen(int startWidth, int startHeight)
        {
            var height = startHeight;
            var width = startWidth;
            var ratio = (float)startWidth / startHeight;

            // maintain aspect ratio
            int AdjustHeight(int width) => (int)Math.Ceiling(width / ratio);
            int AdjustWidth(int height) => (int)Math.Ceiling(height * ratio);

            // if height too large scale it down
            var screenHeight = (int)Math.Min(Screen.WorkingArea.Height, height);
            // Clamped to the start width, so the width check below only ever shrinks the window.
            var screenWidth = (int)Math.Min(Screen.WorkingArea.Width, width);

            // Height is fitted first, then the width follows the ratio; on a 1280x600 area this
            // gives 600 and ceil(600*1.317) = 791.
            height = screenHeight;
            width = AdjustWidth(height);

            // if width too large use screen width
            if (width > screenWidth)
            {
                width = screenWidth;
                height = AdjustHeight(width);
            }

            return new Size(width, height);
        }

        private void AdjustWindow()
        {
            // Stores the fitted size, then centers the window in the working area.
            currentSize = ScaleToFitScreen(CLIENT_WIDTH, CLIENT_HEIGHT);
            ClientSize = currentSize;
            Location = Rectangle.FromCenter((Point)Screen.WorkingArea.Center, ClientSize).Location;
        }

        /// <summary>
        /// The window is sized before the first layout, because banner scaling reads ClientSize. If
        /// the window size later differs from the stored fitted size, the handler refits the window
        /// and rebuilds the layout around the same browser.
        /// </summary>
        private void InitializeComponent()
        {
            AdjustWindow();

            Title = "Zenranix Studio Pro - Sign In";
            ID = GetType().Name;
            Resizable = false;
            Maximizable = false;
            Minimizable = false;
            Style = "DialogWindowStyle";

            SizeChanged += (sender, args) =>
            {
                if (Size != currentSize)
                {
                    AdjustWindow();
                    Content = BuildLayout();
                }
            };

            Load += OnRequestFlashWindow;

            Content = BuildLayout();
        }

        /// <summary>
        /// Flashes the window when it finishes loading without focus, so the user notices the
        /// dialog.
        /// </summary>
        private void OnRequestFlashWindow(object sender, EventArgs e)
        {
            if (!HasFocus)
            {
                windowFlasher.FlashWindow(this);
            }
        }

        /// <summary>
        /// One row that takes the full height: banner cell first, then the browser cell, which
        /// takes the extra width.
        /// </summary>
        private TableLayout BuildLayout()
        {
            var layout = new TableLayout
            {
                Padding = new Padding(8, 8),
                Spacing = new Size(8, 0),
                BackgroundColor = Colors.White
            };

            var row = new TableRow
            {
                ScaleHeight = true,
                Cells =
                {
                    new TableCell(BuildLeftSide()),
                    new TableCell(BuildRightSide(), true)
                }
            };
            layout.Rows.Add(row);

            return layout;
        }

        /// <summary>
        /// Scales the banner from the current client size and truncates: at 791x600 this gives
        /// 384x586, and at full size 440x672.
        /// </summary>
        private ImageView GetZenranixBanner()
        {
            var width = (int)(ClientSize.Width * BANNER_WIDTH_RATIO);
            var height = (int)(ClientSize.Height * BANNER_HEIGHT_RATIO);

            return new ImageView
            {
                Image = zenranix9Banner,
                Size = new Size(width, height)
            };
        }

        private Control BuildLeftSide()
        {
            return new Panel
            {
                Content = GetZenranixBanner()
            };
        }

        /// <summary>
        /// The browser panel keeps a fixed 360x672 however the window was scaled.
        /// </summary>
        private Control BuildRightSide()
        {
            return new Panel
            {
                Content = WebBrowser,
                Size = new Size(WEB_BROWSER_WIDTH, WEB_BROWSER_HEIGHT)
            };
        }

        /// <summary>
        /// The browser starts at the handler's URL with the retrieve context's user agent, runs
        /// incognito, and gets its proxy credentials before first use.
        /// </summary>
        private WebBrowser BuildWebBrowser()
        {
            var webBrowser = new WebBrowser
            {
                AllowDevTools = enableDevTools,
                Address = AuthorizeRedirectHandler.Url,
                Width = WEB_BROWSER_WIDTH,
                Height = WEB_BROWSER_HEIGHT,
                UserAgent = AuthorizeRedirectHandler.SsoRetrieveContext.UserAgent
            };
            webBrowser.Redirect += OnBrowserRedirect;
            webBrowser.Message += OnBrowserMessage;
            webBrowser.LoadError += OnLoadError;
            webBrowser.ProxyAuthenticationFailed += OnProxyAuthenticationFailed;
            webBrowser.SetIncognito();
            webBrowser.SetProxyAuthentication(ProxyUserName, ProxyPassword);
            return webBrowser;
        }

        /// <summary>
        /// The URL is replaced only when the handler returns a non-empty URL that differs; null or
        /// empty keeps the original redirect.
        /// </summary>
        private void OnBrowserRedirect(object sender, WebBrowserRedirectEventArgs e)
        {
            var proceedWithRedirectionUrl = AuthorizeRedirectHandler.Handle(e.RedirectUrl);

            if (!string.IsNullOrEmpty(proceedWithRedirectionUrl) && proceedWithRedirectionUrl != e.RedirectUrl)
            {
                e.RedirectUrl = proceedWithRedirectionUrl;
            }
        }

        private void OnBrowserMessage(object sender, WebBrowserMessageEventArgs e)
        {
            HandleBrowserMessage(e.Message);
        }

        /// <summary>
        /// Any load failure switches the browser to the handler's offline page.
        /// </summary>
        private void OnLoadError(object sender, EventArgs e)
        {
            WebBrowser.Address = AuthorizeRedirectHandler.OfflineSsoUrl;
        }

        private static void OnProxyAuthenticationFailed(object sender, EventArgs e)
        {
            Dialogs.Info("Proxy authentication failed. Please check your user name and password and try again.");
        }

        /// <summary>
        /// Commands are sent by the page as plain strings; unknown ones are ignored.
        /// </summary>
        private void HandleBrowserMessage(string message)
        {
            switch (message)
            {
                case "clearFirstTimeUserFlag":
                    modelerSettingsManager.Settings.IsFirstTimeUser = false;
                    break;
                case "reload":
                    Reload();
                    break;
                case "showError":
                    ResultUtil.ShowErrorDialog(AuthorizeRedirectHandler.ResultFromSsoRetrieveContext);
                    break;
                case "openProxySettings":
                    // Reloads only when the proxy dialog returns true, so a cancelled dialog
                    // leaves the page as it is.
                    if (DialogUtils.ShowEtoDialog(proxySettingsDialogFactory.CreateDialog()))
                    {
                        Reload();
                    }
                    break;
                case "workOffline":
                    // Closing the form ends the sign-in attempt with no tokens.
                    Close();
                    break;
                case "contactSupport":
                    urlOpener.OpenUrlWithModelerQuery("https://support.zenranix.com");
                    break;
            }
        }

        /// <summary>
        /// The handler is reloaded first so its URL reflects its new state, then the proxy
        /// credentials are reapplied, and only then does the browser navigate.
        /// </summary>
        private void Reload()
        {
            AuthorizeRedirectHandler.Reload();
            WebBrowser.SetProxyAuthentication(ProxyUserName, ProxyPassword);
            WebBrowser.Address = AuthorizeRedirectHandler.Url;
        }

        /// <summary>
        /// Explicit implementation, so the interface call reaches the base window's ShowDialog.
        /// </summary>
        void ISignInForm.ShowDialog()
        {
            ShowDialog();
        }
    }
}
