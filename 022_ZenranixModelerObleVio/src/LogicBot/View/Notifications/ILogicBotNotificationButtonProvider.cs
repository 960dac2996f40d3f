/*
 * Supplies the NotificationButton instances the Logic Bot notification offers: sign-in, sign-up,
 * disable completely or until next launch, got-it and enable.
 */
using Zenranix.Modeler.Utility.NotificationWindows;

namespace Zenranix.Modeler.ObleVio.LogicBot.View.Notifications
{
    public interface ILogicBotNotificationButtonProvider
    {
        NotificationButton SignInButton();

        NotificationButton CompletelyButton();

        NotificationButton UntilNextLaunchButton();

        NotificationButton SignUpButton();

        NotificationButton GotItButton();

        NotificationButton EnableLogicBotButton();
    }
}
