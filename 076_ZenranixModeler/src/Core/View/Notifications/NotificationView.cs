/*
 * Builds the Eto panel for one notification from its INotificationViewModel. An icon sits on the
 * left, the close button on the right, and between them a column with the title, the message, an
 * optional external link and an optional button row. Every close from the view goes through
 * ViewModel.Close, either directly or after a button's action runs. The auto-close timer starts
 * only when the panel is shown, so a queued notification's timeout counts from display.
 */
using Eto.Forms;
using Zenranix.Modeler.Controls.Buttons;
using Zenranix.Modeler.Core.View.Urls;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Input;
using System.Text.RegularExpressions;

namespace Zenranix.Modeler.Core.View.Notifications;

public class NotificationView : Panel
{
    /// <summary>
    /// Feature name used for the link's analytics when the metadata supplies none.
    /// </summary>
    private const string EXTERNAL_LINK_FEATURE = "notification_popup";

    private INotificationViewModel ViewModel => (INotificationViewModel)DataContext;

    public NotificationView(INotificationViewModel notificationViewModel)
    {
        DataContext = notificationViewModel;

        Content = new StackLayout
        {
            Style = NotificationStyling.BODY_STYLE,
            Items =
            {
                new StackLayoutItem(new ImageView {Image = ViewModel.Image, Style = NotificationStyling.IMAGE_STYLE}, VerticalAlignment.Top),
                new StackLayoutItem(new StackLayout(CreateContentItems().ToArray())
                {
                    Style = NotificationStyling.CONTENT_STYLE
                }, VerticalAlignment.Stretch, expand: true),
                new StackLayoutItem(CreateCloseButton(), VerticalAlignment.Center)
            }
        };
    }

    private CustomStateButton CreateCloseButton()
    {
        return new CustomStateButton((_, _) => ViewModel.Close())
        {
            ID = "Close",
            Style = NotificationStyling.CLOSE_BUTTON_STYLE
        };
    }

    /// <summary>
    /// Items are yielded lazily and built once by the caller's ToArray; controls convert implicitly
    /// to StackLayoutItem.
    /// </summary>
    private IEnumerable<StackLayoutItem> CreateContentItems()
    {
        yield return new Label
        {
            Text = ViewModel.Title,
            Style = NotificationStyling.HEADER_STYLE,
            ID = "ToastTitle"
        };

        // Expanding and stretching the message lets wrapped text take the remaining space.
        yield return new StackLayoutItem(new Label
        {
            Text = ViewModel.Message,
            Style = NotificationStyling.MESSAGE_STYLE,
            ID = "TitleMessage"
        }, expand: true)
        {
            HorizontalAlignment = HorizontalAlignment.Stretch
        };

        // Only notifications created with a URL get a link.
        if (ViewModel.UrlDetails != null)
        {
            yield return new ExternalLinkButton(
                ViewModel.UrlDetails.UrlTitle,
                ViewModel.UrlDetails.Address,
                ViewModel.UrlDetails.AnalyticsMetaData.Subject,
                ViewModel.UrlDetails.AnalyticsMetaData.Feature ?? EXTERNAL_LINK_FEATURE, 
                ViewModel.UrlDetails.AnalyticsMetaData.Id)
            {
                ID = "ExternalLink",
                Style = $"ExternalLinkStyle {NotificationStyling.EXTERNAL_LINK_STYLE}",
            };
        }

        if (HasButtons)
        {
            yield return new StackLayout(CreateButtonItems().ToArray())
            {
                Style = NotificationStyling.BUTTON_LAYOUT_STYLE
            };
        }
    }

    private IEnumerable<StackLayoutItem> CreateButtonItems()
    {
        foreach (var notificationButton in ViewModel.Buttons)
        {
            yield return new CustomStateButton()
            {
                ID = Regex.Replace(notificationButton.Text.OriginalValue, "[^a-zA-Z]", "") + "Button",
                Command = CommandWrapper(notificationButton.Action),
                Tag = notificationButton,
                Text = notificationButton.Text,
                Style = notificationButton.Type == NotificationButtonType.Primary ? "PrimaryButtonStyle" : "SecondaryButtonStyle"
            };
        }
    }

    /// <summary>
    /// A null or an empty Buttons both skip the button row.
    /// </summary>
    private bool HasButtons => ViewModel.Buttons != null && ViewModel.Buttons.Any();

    /// <summary>
    /// The notification closes after the button's action has run.
    /// </summary>
    private ICommand CommandWrapper(System.Action action)
    {
        return new RelayCommand(() =>
        {
            action.Invoke();

            ViewModel.Close();
        });
    }

    protected override void OnShown(System.EventArgs e)
    {
        base.OnShown(e);

        ViewModel.StartTimer();
    }
}
