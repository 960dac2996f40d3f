/*
 * Builds each NotificationView for a list by passing the item's view model to the view's
 * constructor.
 */
using Zenranix.Modeler.Controls.Containers.Bindable;

namespace Zenranix.Modeler.Core.View.Notifications
{
    internal class NotificationItemTemplateBuilder : IItemTemplateBuilder<NotificationView, INotificationViewModel>
    {
        public NotificationView Create(INotificationViewModel viewModel)
        {
            return new NotificationView(viewModel);
        }
    }
}
