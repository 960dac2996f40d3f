/*
 * Creates a notification view model from a localized title and message.
 */
using Zenranix.Common;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Core.View.Notifications
{
	public interface INotificationViewModelFactory
	{
		INotificationViewModel Create(LocalizableString title, LocalizableString message);
	}
}
