/*
 * Shows a link, wrapped in the indented panel, that either runs an in-app action or opens a URL.
 * The action constructor yields an InternalLinkButton and the URL constructor an
 * ExternalLinkButton. After either kind of link fires, the handler rebuilds the owning framework
 * control stored during create or update. Handlers are attached in UpdateInnerControl, moved from
 * the previous spec to this one when the button is reused, and removed again in
 * DisposeInnerFormElement.
 */
using System;
using Eto.Forms;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Buttons;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Eto.Drawing;

namespace Zenranix.Modeler.UIFramework
{
    public class LinkLabelSpec : InPanelSpec<LinkLabelSpec>
    {
        private readonly LocalizableString text;
        private readonly Action linkAction;
        private readonly Uri linkUrl;
        /// <summary>
        /// Set in both create and update, so the handlers rebuild the control that currently owns
        /// the link.
        /// </summary>
        private IUIFrameworkControlInner uiFrameworkControl;
        /// <summary>
        /// Optional; a URL link with no callback still triggers the rebuild.
        /// </summary>
        private readonly Action onUrlOpened;

        private LinkLabelSpec(LocalizableString text)
        {
            this.text = text;
        }

        public LinkLabelSpec(LocalizableString text, Action action) : this(text)
        {
            linkAction = action;
        }

        public LinkLabelSpec(LocalizableString text, Uri url, Action onUrlOpened = null) : this(text)
        {
            linkUrl = url;
            this.onUrlOpened = onUrlOpened;
        }

        internal override bool IsResizable => false;

        public override System.Collections.Generic.IEnumerable<IGroup> Groups => Array.Empty<IGroup>();

        internal override bool IsEquivalentTo(LinkLabelSpec other)
        {
            // Actions match when both are null or when FuncUtil.CompareDelegates accepts both.
            // URLs match by their string form, and two nulls count as equal. Text is not compared
            // because each update rewrites it.
            return base.IsEquivalentTo(other)
                   && ((linkAction == null && other.linkAction == null) || (linkAction != null && other.linkAction != null && FuncUtil.CompareDelegates(linkAction, other.linkAction)))
                   && other.linkUrl?.ToString() == linkUrl?.ToString();
        }

        internal override Control CreateInnerControl(IUIFrameworkControlInner _uiFrameworkControl)
        {
            uiFrameworkControl = _uiFrameworkControl;

            LinkButtonBase linkButton;
            if (linkAction != null)
            {
                linkButton = new InternalLinkButton((string) text);
            }
            else
            {
                linkButton = new ExternalLinkButton((string) text, uri: linkUrl);
            }

            linkButton.Height = 24;
            // With the fixed height of 24, this adds 4 pixels above and below and none at the
            // sides.
            linkButton.Padding = new Padding(0, 4);
            return linkButton;
        }

        internal override void UpdateInnerControl(IUIFrameworkControlInner _uiFrameworkControl, Control innerControl, FormElement oldElement)
        {
            uiFrameworkControl = _uiFrameworkControl;

            var linkButton = (LinkButtonBase) innerControl;
            linkButton.Text = (string)text;

            if (linkButton is InternalLinkButton internalLinkButton)
            {
                // Plain assignment replaces the previous spec's callback, so callbacks do not pile
                // up.
                internalLinkButton.Action = OnInternalUrlOpened;
            }
            else if (linkButton is ExternalLinkButton externalLinkButton)
            {
                if (oldElement is LinkLabelSpec previousLinkSpec)
                {
                    // Without this, a reused button would keep firing the old spec's handler
                    // alongside the new one, rebuilding twice and calling a stale onUrlOpened.
                    externalLinkButton.OnUrlOpened -= previousLinkSpec.OnExternalUrlOpened;
                }

                externalLinkButton.OnUrlOpened += OnExternalUrlOpened;
            }
        }

        protected override void DisposeInnerFormElement(Control innerControl)
        {
            if ((LinkButtonBase)innerControl is ExternalLinkButton externalLinkButton)
            {
                externalLinkButton.OnUrlOpened -= OnExternalUrlOpened;
            }

            base.DisposeInnerFormElement(innerControl);
        }

        void OnInternalUrlOpened()
        {
            linkAction();
            uiFrameworkControl.RebuildContents();
        }

        void OnExternalUrlOpened()
        {
            onUrlOpened?.Invoke();
            uiFrameworkControl.RebuildContents();
        }
    }
}
