/*
 * Builds the buttons shown in Logic Bot notification windows. Each call returns a new
 * NotificationButton that pairs a caption with the private handler it runs. The enable and disable
 * handlers only set the status of the shared assist switch, and the toolbar toggle follows through
 * its StatusChanged subscription. Sign-in closes the current notification before starting, and
 * sign-up opens a fixed page through the URL opener.
 */
using System;
using Zenranix.Modeler.ObleVio.LogicBot.AssistSwitch;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.NotificationWindows;
using Zenranix.Modeler.UserManagement;

namespace Zenranix.Modeler.ObleVio.LogicBot.View.Notifications
{
    [Service]
    public class LogicBotNotificationButtonProvider : ILogicBotNotificationButtonProvider
    {
        private readonly ISignInManager signInManager;
        private readonly IUrlOpener urlOpener;
        private readonly IAssistSwitch assistSwitch;
        private readonly INotificationWindowManager notificationWindowManager;

        public LogicBotNotificationButtonProvider(ISignInManager signInManager, IUrlOpener urlOpener, IAssistSwitch assistSwitch, INotificationWindowManager notificationWindowManager)
        {
            this.signInManager = signInManager;
            this.urlOpener = urlOpener;
            this.assistSwitch = assistSwitch;
            this.notificationWindowManager = notificationWindowManager;
        }

        public NotificationButton SignInButton() =>
            new NotificationButton
            {
                Text = "Sign in",
                Action = SignIn
            };

        public NotificationButton CompletelyButton() =>
            new NotificationButton
            {
                Text = "Completely",
                Action = DisableLogicBotCompletely
            };

        public NotificationButton UntilNextLaunchButton() =>
            new NotificationButton
            {
                Text = "Until Next Launch",
                Action = DisableLogicBotUntilNextLaunch
            };

        public NotificationButton SignUpButton() =>
            new NotificationButton
            {
                Text = "Sign up",
                Action = SignUp
            };

        /// <summary>
        /// This button carries no Action, so it runs no handler from this class.
        /// </summary>
        public NotificationButton GotItButton() =>
            new NotificationButton
            {
                Text = "Got it"
            };

        public NotificationButton EnableLogicBotButton() =>
            new NotificationButton
            {
                Text = "Enable Logic Bot",
                Action = EnableLogicBot
            };

        /// <summary>
        /// This sets OffUntilNextLaunch, which is distinct from Off. The preferences view shows
        /// both as an unchecked box because it checks only for On.
        /// </summary>
        private void DisableLogicBotUntilNextLaunch()
        {
            assistSwitch.CurrentStatus = SwitchStatus.OffUntilNextLaunch;
        }

        private void DisableLogicBotCompletely()
        {
            assistSwitch.CurrentStatus = SwitchStatus.Off;
        }

        private void EnableLogicBot()
        {
            assistSwitch.CurrentStatus = SwitchStatus.On;
        }

        /// <summary>
        /// The notification is closed before SignIn is called, so its window is gone before sign-in
        /// starts.
        /// </summary>
        private void SignIn()
        {
            notificationWindowManager.CloseNotification();
            signInManager.SignIn(false);
        }

        private void SignUp()
        {
            // Opens a fixed sign-up address through the URL opener and leaves the sign-in state
            // untouched.
            urlOpener.OpenUrl("https://signup.example/link/signup/?source=direct");
        }
    }
}
