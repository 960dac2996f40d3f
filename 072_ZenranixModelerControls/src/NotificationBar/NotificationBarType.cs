/*
 * Kinds of notification bar: danger, info, neutral, success and warning.
 */
namespace Zenranix.Modeler.Controls.NotificationBar
{
    public enum NotificationBarType
    {
        Danger,
        Info,
        Neutral,
        Success,
        Warning
    }
}
