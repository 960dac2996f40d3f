/*
 * Defines a hidden, valueless command-line option, disable-notifications, whose presence makes
 * NotificationManager drop every notification.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Core.View.Notifications;

[Service]
public class NotificationsDisabledOption : IOptionDefinition
{
    public string Name => "disable-notifications";

    public string Description => "Disable all the notifications";

    public bool TakesValue => false;

    public bool IsHidden => true;
}
