/*
 * A notification button: the action it runs, its localized text, and its size and type.
 */
using System;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Core.View.Notifications
{
	public interface INotificationButtonViewModel
	{
		Action Action { get; }
		LocalizableString Text { get; }
		NotificationButtonSize Size { get; }
		NotificationButtonType Type { get; }
	}
}
