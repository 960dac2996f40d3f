/*
 * Link button that opens one fixed Uri through the resolved IUrlOpener and shows an external-link
 * icon after the label. Both public constructors chain to the private one, which checks the Uri,
 * resolves the opener and adds the icon. They differ only in how the ExternalLinkClickedEvent
 * passed to the opener is obtained. OnUrlOpened is raised after the open call returns.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Controls.UrlOpeners;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Controls.Buttons
{
    public class ExternalLinkButton : LinkButtonBase
    {
        private readonly IUrlOpener urlOpener;
        private readonly ExternalLinkClickedEvent externalLinkClickedEvent;
        private readonly Uri uri;

        private readonly Eto.Forms.ImageView iconImageView;

        public event Action OnUrlOpened;

        public Eto.Drawing.Image ExternalLinkImage
        {
            get => iconImageView.Image;
            set => iconImageView.Image = value;
        }

        public ExternalLinkButton(string text, [NotNull] Uri uri, string subject = "", string feature = "", Guid? correlationId = null) 
            : this(text, uri)
        {
            // A null correlationId is passed on as null. The fourth argument is always null here.
            externalLinkClickedEvent = new ExternalLinkClickedEvent(subject, feature, uri, null, correlationId?.ToString());
        }

        public ExternalLinkButton(string text, [NotNull] Uri uri, ExternalLinkClickedEvent externalLinkClickedEvent) 
            : this(text, uri)
        {
            this.externalLinkClickedEvent = externalLinkClickedEvent;
        }

        private ExternalLinkButton(string text, [NotNull] Uri uri) : base(text)
        {
            // A null Uri throws ArgumentNullException before anything else is set up.
            this.uri = uri ?? throw new ArgumentNullException(nameof(uri));
            urlOpener = ServiceLocator.ObsoleteResolve<IUrlOpener>();
            iconImageView = new Eto.Forms.ImageView { Style = "DefaultIconSizeStyle", Image = EtoIcons.ExternalLink };
            var linkIconPanel = new Eto.Forms.Panel
            {
                Style = "LinkButtonIconStyle",
                Content = iconImageView
            };

            // The base constructor has already added the label, so the icon comes after it.
            AddItem(linkIconPanel);
        }

        protected override void OnLinkActivated()
        {
            urlOpener.OpenUrlWithModelerQuery(uri, externalLinkClickedEvent);
            OnUrlOpened?.Invoke();
        }
    }
}
