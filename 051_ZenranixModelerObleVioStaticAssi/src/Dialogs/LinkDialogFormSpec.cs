using System;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Dialogs
{
    /// <summary>
    /// A dialog with an icon, a title and a message, followed by a link (e.g. to the documentation
    /// of a recommendation). Without a url no link is shown.
    /// </summary>
    internal class LinkDialogFormSpec : DialogFormSpec
    {
        private readonly string textBeforeLink;
        private readonly string linkText;
        private readonly Uri linkUrl;
        private readonly Action onLinkOpened;

        public LinkDialogFormSpec(Icon icon, string title, string message, string textBeforeLink, string linkText, Uri linkUrl, Action onLinkOpened)
            : base(icon, title, message)
        {
            this.textBeforeLink = textBeforeLink;
            this.linkText = linkText;
            this.linkUrl = linkUrl;
            this.onLinkOpened = onLinkOpened;
        }

        protected override void CollectMessageControls(IGroup grp)
        {
            base.CollectMessageControls(grp);
            if (linkUrl == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(textBeforeLink))
            {
                grp.AddLabel(textBeforeLink);
            }
            grp.AddLink(linkText, linkUrl, onLinkOpened);
        }
    }
}
