/*
 * Whether a notification button is shown as primary or secondary.
 */
namespace Zenranix.Modeler.Core.View.Notifications
{
	public enum NotificationButtonType
	{
		Primary,
		Secondary
	}
}
