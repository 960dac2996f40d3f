/*
 * Shows a hyperlink label inside a focusable panel and opens its bound URL on a primary
 * mouse-button release or an Enter key press. The URL opener is resolved from the service locator
 * when the button is built. Text, tooltip and URL can be set from outside only through the three
 * binding properties, because the matching Text and Url properties are private. After the URL has
 * been passed to the opener, OnUrlOpened is raised so that listeners can react to the activation.
 */
using System;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Controls.Buttons;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls.Buttons
{
    public class HyperlinkButton : Panel
    {
        /// <summary>
        /// Raised after each activation, once the URL has been handed to the opener.
        /// </summary>
        public event Action? OnUrlOpened;

        public HyperlinkButton(Color backgroundColor)
        {
            this.label = new HyperlinkLabel
            {
                Font = SystemFonts.Default()
            };

            this.urlOpener = ServiceLocator.Resolve<IUrlOpener>();

            this.Style = "FocusablePanelStyle";
            // The stack layout must exist before AddItem runs, because AddItem adds directly into
            // its Items collection.
            this.stackLayout = new StackLayout() { Style = "LinkButtonStyle" };

            this.AddItem(this.label);

            this.Content = this.stackLayout;

            this.KeyDown += this.OnKeyDown;
            this.MouseUp += this.OnMouseUp;
            this.label.BackgroundColor = backgroundColor;
        }

        private Uri? Url { get; set; }

        /// <summary>
        /// Keyboard and mouse handlers both come here; the URL text goes to OpenUrlWithModelerQuery
        /// first, and subscribers are notified afterwards.
        /// </summary>
        private void OnLinkActivated()
        {
            this.urlOpener.OpenUrlWithModelerQuery(this.Url.ToString());
            OnUrlOpened?.Invoke();
        }

        /// <summary>
        /// Each read builds a new binding that reads and writes the label text through the private
        /// Text property.
        /// </summary>
        public BindableBinding<HyperlinkButton, string?> TextBinding
        {
            get
            {
                return new BindableBinding<HyperlinkButton, string?>(
                    this,
                    c => c.Text,
                    (c, val) => c.Text = val
                );
            }
        }
        
        public BindableBinding<HyperlinkButton, string?> ToolTipBinding
        {
            get
            {
                return new BindableBinding<HyperlinkButton, string?>(
                    this,
                    c => c.ToolTip,
                    (c, val) => c.ToolTip = val
                );
            }
        }

        /// <summary>
        /// Lets a data context supply the target URL, since Url has no public setter.
        /// </summary>
        public BindableBinding<HyperlinkButton, Uri?> UriBinding
        {
            get
            {
                return new BindableBinding<HyperlinkButton, Uri?>(
                    this,
                    c => c.Url,
                    (c, val) => c.Url = val
                );
            }
        }

        private string? Text
        {
            get
            {
                return this.label.Text;
            }
            set
            {
                this.label.Text = value;
            }
        }

        /// <summary>
        /// Only Enter activates the link, and the event is then marked handled so it is not
        /// processed further.
        /// </summary>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Keys.Enter)
            {
                return;
            }

            this.OnLinkActivated();
            e.Handled = true;
        }

        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            // Other buttons, such as the secondary button, fall through without opening anything.
            if (e.Buttons != MouseButtons.Primary)
            {
                return;
            }

            this.OnLinkActivated();
            e.Handled = true;
        }

        private void AddItem(Control item)
        {
            this.stackLayout.Items.Add(item);
        }

        private readonly IUrlOpener urlOpener;
        private readonly StackLayout stackLayout;
        private readonly HyperlinkLabel label;
    }
}
