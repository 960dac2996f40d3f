/*
 * Builds a resizable dialog whose only content is a 1000 by 600 embedded browser pointed at the
 * browser engine's internal GPU page, and sizes the window from the browser's dimensions.
 */
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Dialogs;
using WebBrowser = Zenranix.Modeler.Controls.WebBrowser.WebBrowser;

namespace Zenranix.Modeler.Core.View.DevMode;

/// <summary>
/// You can use this window to inspect the state of the WebView.
/// </summary>
internal class WebViewStatusWindow : DialogBase
{
    public override bool CanBeOwner => true;
    public override bool SendAnalyticsEventOnOpen => false;

    public WebViewStatusWindow()
    {
        var webView = new WebBrowser
        {
            Size = new Size(1000, 600),
            Address = "edge://gpu"
        };

        Title = "WebView Status";
        Width = webView.Width;
        // The width matches the browser's 1000 exactly, while the height adds one default button
        // height and one default margin to the browser's 600.
        Height = webView.Height + SharedConstants.DefaultButtonHeight + SharedConstants.DefaultMargin;
        Resizable = true;

        Content = new StackLayout
        {
            Items = { webView },
            HorizontalContentAlignment = HorizontalAlignment.Stretch,
            VerticalContentAlignment = VerticalAlignment.Stretch
        };
    }
}
