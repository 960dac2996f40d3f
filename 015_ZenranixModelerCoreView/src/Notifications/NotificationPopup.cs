/*
 * Shows a NotificationViewModel as a popup with an image, a title, a message, an optional external
 * link and a close button. GetContent builds that layout and wraps it in a panel whose width comes
 * from the view model. When the view model has a Duration, OnShown starts a timer that calls Hide
 * once. OnClosing sets a flag and detaches the timer, so a tick that arrives during or after
 * closing does nothing. Both the close button and the timer end the popup through ViewModel.Hide.
 */
using System;
using System.ComponentModel;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Controls.Buttons;
using Zenranix.Modeler.Controls.Notifications;
using Zenranix.Modeler.Controls.Popups;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Eto.Drawing;
using Eto.Forms;

namespace Zenranix.Modeler.Core.View.Notifications
{
    public class NotificationPopup : Popup
    {
        /// <summary>
        /// Every external link this popup creates passes this feature name along with its analytics
        /// subject.
        /// </summary>
        private const string EXTERNAL_LINK_FEATURE = "notification_popup";

        /// <summary>
        /// Stays null when the view model has no Duration, which is why OnClosing checks it before
        /// use.
        /// </summary>
        private UITimer timer;
        /// <summary>
        /// Set first in OnClosing so a timer tick that is already queued returns without calling
        /// Hide again.
        /// </summary>
        private bool closing;

        /// <summary>
        /// Narrows the base view model with a direct cast, so a popup given any other view model
        /// type throws when a member reads this.
        /// </summary>
        private new NotificationViewModel ViewModel
        {
            get
            {
                return (NotificationViewModel)base.ViewModel;
            }
        }

        public NotificationPopup()
            : base()
        {
            this.Style = "NotificationWindowStyle";
        }

        private Control WrapContent(Control content)
        {
            // A size of -1 leaves the height to the content, while the width is fixed from the
            // view model. Long messages therefore grow the popup downward.
            var panel =
                new Panel
                {
                    Style = "NotificationBorderStyle",
                    Size = new Size(this.ViewModel.Width, -1),
                    Content = content,
                };

            return panel;
        }

        protected override void OnShown(EventArgs e)
        {
            // Without a Duration the popup stays open until the close button or other code calls
            // Hide.
            if (this.ViewModel.Duration.HasValue)
            {
                this.timer =
                    new UITimer
                    {
                        Interval = this.ViewModel.Duration.Value,
                    };

                this.timer.Elapsed += this.OnTimerElapsed;
                this.timer.Start();
            }

            // The timer is started before the base shows the popup, so the countdown starts from
            // the show event.
            base.OnShown(e);
        }

        protected override Control GetContent()
        {
            var container =
                new StackLayout
                {
                    Style = "NotificationBodyStyle",
                    Items =
                    {
                        new StackLayoutItem(
                            new ImageView
                            {
                                Image = this.ViewModel.Image,
                                Style = "NotificationImageStyle",
                            },
                            VerticalAlignment.Center),
                    },
                };

            // Only the text column is set to expand, so it takes all the width left between the
            // image and the close button.
            container.Items.Add(new StackLayoutItem(CreateContent(), VerticalAlignment.Stretch, true));
            // The close button is top-aligned and not expanded, so it stays in the upper-right
            // corner however tall the message is.
            container.Items.Add(new StackLayoutItem(CreateCloseButton(), VerticalAlignment.Top, false));
            return WrapContent(container);
        }

        private ImageViewButton CreateCloseButton()
        {
            return
                new ImageViewButton(this.ViewModel.Hide, EtoIcons.NotificationCloseButton, EtoIcons.NotificationCloseButtonHover, EtoIcons.NotificationCloseButtonMouseDown)
                {
                    Style = "NotificationCloseButtonStyle"
                };
        }

        private StackLayout CreateContent()
        {
            var container =
                new StackLayout
                {
                    Style = "NotificationContentStyle",
                    Items =
                    {
                        new Label
                        {
                            Text = this.ViewModel.Title,
                            Style = "NotificationHeaderStyle",
                        },
                        new StackLayoutItem(new Label
                        {
                            Text = this.ViewModel.Message,
                            Style = "NotificationMessageStyle",
                        }, false) { HorizontalAlignment = HorizontalAlignment.Stretch, Expand = true },
                    }
                };

            // The link row appears only when the view model carries UrlDetails; otherwise the
            // content is just title and message.
            if (this.ViewModel.UrlDetails != null)
            {
                container.Items.Add(
                    new ExternalLinkButton(this.ViewModel.UrlDetails.UrlTitle, this.ViewModel.UrlDetails.Address, EnumUtil.GetCaption(this.ViewModel.UrlDetails.AnalyticsEventSubject), EXTERNAL_LINK_FEATURE));
            }

            return container;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            this.closing = true;

            // The timer is stopped and unsubscribed before the base close, so it cannot fire on a
            // closed popup.
            if (this.timer != null)
            {
                this.timer.Stop();
                this.timer.Elapsed -= this.OnTimerElapsed;
            }

            base.OnClosing(e);
        }

        void OnTimerElapsed(object sender, EventArgs e)
        {
            if (this.closing)
            {
                return;
            }

            // Stopping first makes an auto-hide fire once even if Hide does not close the popup
            // right away.
            this.timer.Stop();
            this.ViewModel.Hide();
        }
    }
}
