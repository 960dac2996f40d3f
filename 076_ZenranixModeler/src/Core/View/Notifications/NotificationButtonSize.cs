/*
 * The three sizes a notification button can take: small, medium and large.
 */
namespace Zenranix.Modeler.Core.View.Notifications
{
    public enum NotificationButtonSize 
    {
        Small,
        Medium,
        Large
    }
}
