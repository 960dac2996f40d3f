/*
 * Modal web-view dialog for the activity that opens at 800 by 510 and hands web view setup to the
 * callback passed in.
 */
using System;
using Zenranix.StudioPro.ExtensionsAPI.UI.Dialogs;
using Zenranix.StudioPro.ExtensionsAPI.UI.WebView;

namespace Zenranix.DatabaseConnector.Extension.CustomActivity
{
    public class MxMicroflowActionViewModel : WebViewModalDialogViewModel
    {
        public Action<IWebView> InitWebViewAction { get; set; }

        public MxMicroflowActionViewModel(string title, Action<IWebView> initWebView)
                : base(title)
        {
            this.InitWebViewAction = initWebView;
            this.Width = 800;
            this.Height = 510;
        }
        public override void InitWebView(IWebView webView)
        {
            // Runs the stored callback with the web view the host provides, so the callback must
            // be set before the dialog initializes.
            InitWebViewAction.Invoke(webView);
        }
    }
}
