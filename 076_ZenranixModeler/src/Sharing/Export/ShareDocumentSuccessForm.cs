/*
 * Shows the dialog that confirms a document share and offers two ways to use the returned URL. The
 * "Open in browser" button gives the URL to the injected opener and then commits the form, the
 * "Copy" button beside the URL box puts the URL on the clipboard, and "Close" is a plain OK
 * button. The heading and a light-coloured panel holding the URL are built in CollectControls.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Widgets;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Sharing.Export
{
    internal class ShareDocumentSuccessForm : DefaultFormSpec
    {
        private readonly IUrlOpener urlOpener;
        private readonly string url;

        /// <summary>
        /// Only urlOpener is null-checked; url is stored as given and is read later by both buttons
        /// and the text box.
        /// </summary>
        public ShareDocumentSuccessForm([NotNull] IUrlOpener urlOpener, String url)
        {
            if (urlOpener == null)
                throw new ArgumentNullException("urlOpener");

            this.urlOpener = urlOpener;
            this.url = url;
        }

        public override string Title
        {
            get { return "Success"; }
        }

        public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
        {
            yield return new ActionButton("Open in browser", () =>
            {
                // The URL is opened before the form is committed.
                urlOpener.OpenUrl(url);
                form.Commit();
            }, false, false, true);
            yield return new OkButton("Close", true, true, true, true);
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            grp.AddLabel("Your document has been shared.", 0)
                .FontSize(FontSize.Large)
            .Margin(16, 16, 6, 16);

            var panel = grp.AddPanel().BackColor(ColorScheme.Background.Light);
            
            panel.AddLabel("The share is available at the following location:", 0).Margin(null, null, 12, null);

            // The text box reads its value through Get, so it always shows the stored url. Copy
            // places the same string on the clipboard as plain text.
            panel.AddTextBoxAndButton("URL", "Copy", () => Clipboard.SetText(url, TextDataFormat.Text), true, false).Get(() => url).ShowLabel(false);
        }
    }
}
