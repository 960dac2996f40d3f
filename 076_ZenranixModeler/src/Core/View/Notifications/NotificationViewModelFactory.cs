/*
 * Creates a plain NotificationViewModel from a title and message, so NotificationManager depends
 * only on the interface.
 */
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Notifications;

[Service]
public class NotificationViewModelFactory : INotificationViewModelFactory
{
    public INotificationViewModel Create(LocalizableString title, LocalizableString message)
    {
        return new NotificationViewModel(title, message);
    }
}
