/*
 * Decides when and how the Logic Bot notification appears beside its toolbar toggle button. The
 * constructor subscribes to editor changes, assist-switch status changes and sign-in or sign-out,
 * and the handlers either call the two Display methods or close the notification. Each handler
 * does nothing visible when market restrictions disable the assist. Each Display call rebuilds the
 * actionButtons list from sign-in state and settings, then DisplayNotification shows it anchored
 * to the button given to SetToggleButton. The title, content and link getters pick disabled or
 * default text by whether that list holds the until-next-launch button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.LogicBot.AssistSwitch;
using Zenranix.Modeler.ObleVio.LogicBot.View.Toolbar;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.NotificationWindows;
using Zenranix.Modeler.Utility.Settings;
using Zenranix.Modeler.UserManagement;

namespace Zenranix.Modeler.ObleVio.LogicBot.View.Notifications
{
    /// <summary>
    /// Texts for the notification: a default set and a disabled set of title, content, link and
    /// link text, plus button captions. The UNTIL_NEXT_LAUNCH caption is also the marker
    /// IsLogicBotDisabled searches for.
    /// </summary>
    public static class LogicBotNotificationContent
    {
        public const string NOTIFICATION_DEFAULT_TITLE = "Get more out of app modeling with the improved ObleVio Logic Bot";
        public const string NOTIFICATION_DISABLED_TITLE = "Disable ObleVio Logic Bot";
        public const string NOTIFICATION_DEFAULT_CONTENT = "It is faster, the UI is easier to interact with, and it is retrained to give you smarter suggestions.";
        public const string NOTIFICATION_DISABLED_CONTENT = "Would you like to disable it completely or until next launch?";
        public const string ANNOUNCEMENT_LINK = "https://www.vendor.example/blog/logic-bot-upgrade/";
        public const string DISABLED_LINK = "https://docs.vendor.example/refguide/logic-bot";
        public const string SIGN_UP_URL = "https://signup.vendor.example/link/signup/?source=direct";
        public const string DEFAULT_LINK_TEXT = "Read about updates";
        public const string DISABLED_LINK_TEXT = "More on ObleVio Logic Bot";
        public const string GOT_IT = "Got it";
        public const string SIGN_IN = "Sign in";
        public const string SIGN_UP = "Sign up";
        public const string ENABLE_LB = "Enable Logic Bot";
        public const string COMPLETELY = "Completely";
        public const string UNTIL_NEXT_LAUNCH = "Until Next Launch";
    }

    public class LogicBotNotificationProvider : ILogicBotNotificationProvider
    {
        /// <summary>
        /// Durations passed to Notification: the longer one for the editor-change notifications,
        /// the shorter one for switch-status changes.
        /// </summary>
        private const int ONE_TIME_NOTIFICATION_DURATION = 60;
        private const int DEFAULT_NOTIFICATION_DURATION = 15;

        private readonly INotificationWindowManager notificationManager;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly ISignInManager signInManager;
        private readonly IMarketRestrictions marketRestrictions;
        private readonly IUrlOpener urlOpener;
        private readonly IAssistSwitch assistSwitch;
        private readonly ILogicBotNotificationButtonProvider logicBotNotificationButtonProvider;
        /// <summary>
        /// Buttons of the notification being built; the same list is handed to Notification and
        /// returned by both Display methods.
        /// </summary>
        private List<NotificationButton> actionButtons;
        private ToggleStripButton toggleStripButton;
        private bool notificationHasCloseButton;

        /// <summary>
        /// True while the current buttons are the sign-up/sign-in pair, so a later sign-in closes
        /// only that prompt.
        /// </summary>
        private bool IsSingInNotification { get; set; }

        public bool NotificationHasCloseButton()
        {
            return notificationHasCloseButton;
        }

        public LogicBotNotificationProvider(
            INotificationWindowManager notificationManager,
            IModelerSettingsManager modelerSettingsManager,
            ISignInManager signInManager,
            IDocumentControlManager tabbedEditorManager,
            IMarketRestrictions marketRestrictions,
            IUrlOpener urlOpener,
            IAssistSwitch assistSwitch,
            ILogicBotNotificationButtonProvider logicBotNotificationButtonProvider
        )
        {
            this.notificationManager = notificationManager;
            this.modelerSettingsManager = modelerSettingsManager;
            this.signInManager = signInManager;
            this.marketRestrictions = marketRestrictions;
            this.urlOpener = urlOpener;
            this.assistSwitch = assistSwitch;
            this.logicBotNotificationButtonProvider = logicBotNotificationButtonProvider;

            // The editor manager is not kept; it is needed only to subscribe here.
            tabbedEditorManager.ActiveTabbedEditorChanged += OnActiveEditorChanged;
            assistSwitch.StatusChanged += OnAssistSwitchStatusChanged;
            signInManager.UserSignedIn += OnSignInManagerUserSignedIn;
            signInManager.UserSignedOut += OnSignInManagerUserSignedOut;

            InitializeButtons();
        }

        /// <summary>
        /// Assigns a fresh list instead of clearing the old one, so a list returned by an earlier
        /// Display call keeps its contents.
        /// </summary>
        private void InitializeButtons()
        {
            actionButtons = new List<NotificationButton>();
            notificationHasCloseButton = false;
            IsSingInNotification = false;
        }

        private void OnAssistSwitchStatusChanged(object sender, SwitchStatusChangedEventArgs e)
        {
            if (!marketRestrictions.ZenranixAssistDisabled)
            {
                DisplayNotificationOnAssistSwitchStatusChanged(e.NewStatus, e.StateIsChangedByUserState);
            }
        }

        /// <summary>
        /// Only a microflow document shows the notification; any other document, a null editor, or
        /// restricted markets close it instead.
        /// </summary>
        private void OnActiveEditorChanged(ITabbedEditor newEditor)
        {
            if (newEditor?.Document is IMicroflowBase && !marketRestrictions.ZenranixAssistDisabled)
            {
                DisplayNotificationOnActiveEditorChanged();
                return;
            }

            CloseNotification();
        }

        private void OnSignInManagerUserSignedIn()
        {
            if (IsSingInNotification)
            {
                CloseNotification();
            }
        }

        private void OnSignInManagerUserSignedOut()
        {
            CloseNotification();
        }

        /// <summary>
        /// Under market restrictions nothing is closed, matching the handlers, which never show
        /// anything then.
        /// </summary>
        private void CloseNotification()
        {
            if (!marketRestrictions.ZenranixAssistDisabled)
            {
                notificationManager.CloseNotification();
            }
        }

        /// <summary>
        /// Disabled mode is inferred from the button set: true when a button's Text equals the
        /// until-next-launch caption, which the signed-in, switch-not-On branch below adds.
        /// </summary>
        private bool IsLogicBotDisabled()
        {
            return actionButtons.Any(x => x.Text == LogicBotNotificationContent.UNTIL_NEXT_LAUNCH);
        }

        public string GetLinkText()
        {
            return IsLogicBotDisabled() ? LogicBotNotificationContent.DISABLED_LINK_TEXT : LogicBotNotificationContent.DEFAULT_LINK_TEXT;
        }

        public string GetUri()
        {
            return IsLogicBotDisabled() ?LogicBotNotificationContent.DISABLED_LINK : LogicBotNotificationContent.ANNOUNCEMENT_LINK;
        }

        public string GetTitle()
        {
            return IsLogicBotDisabled() ? LogicBotNotificationContent.NOTIFICATION_DISABLED_TITLE : LogicBotNotificationContent.NOTIFICATION_DEFAULT_TITLE;
        }

        public string GetContent()
        {
            return IsLogicBotDisabled() ? LogicBotNotificationContent.NOTIFICATION_DISABLED_CONTENT : LogicBotNotificationContent.NOTIFICATION_DEFAULT_CONTENT;
        }

        private void SetForSignInSignUp()
        {
            actionButtons.Add(logicBotNotificationButtonProvider.SignUpButton());
            actionButtons.Add(logicBotNotificationButtonProvider.SignInButton());
            IsSingInNotification = true;
        }

        /// <summary>
        /// Builds buttons for a switch status change and shows them with the shorter duration.
        /// Example: status Off and signed in gives Completely and Until Next Launch, and the
        /// disabled title and link. Status On and signed in closes the notification and leaves no
        /// buttons, so DisplayNotification shows nothing.
        /// </summary>
        public IEnumerable<NotificationButton> DisplayNotificationOnAssistSwitchStatusChanged(SwitchStatus switchStatus, bool stateIsChangedByUserState)
        {
            // Pending keeps the current buttons and shows nothing new.
            if (switchStatus == SwitchStatus.Pending)
            {
                return actionButtons;
            }

            // Resets buttons, the close-button flag and the sign-in marker before choosing.
            InitializeButtons();

            if (switchStatus != SwitchStatus.On && signInManager.IsUserSignedIn)
            {
                actionButtons.Add(logicBotNotificationButtonProvider.CompletelyButton());
                actionButtons.Add(logicBotNotificationButtonProvider.UntilNextLaunchButton());
            }
            else if (!signInManager.IsUserSignedIn && !stateIsChangedByUserState)
            {
                SetForSignInSignUp();
            }
            else if (switchStatus == SwitchStatus.On)
            {
                CloseNotification();
            }

            DisplayNotification(DEFAULT_NOTIFICATION_DURATION);
            return actionButtons;
        }

        /// <summary>
        /// Shows at most one of three one-time notifications, with the longer duration: a
        /// sign-up/sign-in prompt when signed out, an improvements notice when signed in with the
        /// assist enabled, or an enable offer when it is disabled. Each branch sets all three
        /// displayed flags, so after any one of them shows, none of the three appear again.
        /// </summary>
        public IEnumerable<NotificationButton> DisplayNotificationOnActiveEditorChanged()
        {
            InitializeButtons();

            if (!signInManager.IsUserSignedIn && !modelerSettingsManager.Settings.ZenranixAssistSignInNotificationDisplayed)
            {
                SetForSignInSignUp();
                DisableOneTimeNotifications();
            }
            else if (signInManager.IsUserSignedIn && modelerSettingsManager.Settings.EnableZenranixAssist && !modelerSettingsManager.Settings.ZenranixAssistImprovementsNotificationDisplayed)
            {
                // The improvements notice has no action buttons; the close button alone lets
                // DisplayNotification proceed.
                notificationHasCloseButton = true;
                DisableOneTimeNotifications();
            }
            else if (signInManager.IsUserSignedIn && !modelerSettingsManager.Settings.EnableZenranixAssist && !modelerSettingsManager.Settings.EnableZenranixAssistNotificationDisplayed)
            {
                notificationHasCloseButton = true;
                actionButtons.Add(logicBotNotificationButtonProvider.EnableLogicBotButton());
                DisableOneTimeNotifications();
            }

            DisplayNotification(ONE_TIME_NOTIFICATION_DURATION);
            return actionButtons;
        }

        /// <summary>
        /// Marks all three one-time notifications as displayed, not just the one being shown.
        /// </summary>
        private void DisableOneTimeNotifications()
        {
            modelerSettingsManager.Settings.ZenranixAssistSignInNotificationDisplayed = true;
            modelerSettingsManager.Settings.EnableZenranixAssistNotificationDisplayed = true;
            modelerSettingsManager.Settings.ZenranixAssistImprovementsNotificationDisplayed = true;
        }

        /// <summary>
        /// Shows nothing when there is neither an action button nor a close button. It also shows
        /// nothing when the toggle button has no owner, its owner has no form, or the owner is
        /// hidden, for example before SetToggleButton or after it received null.
        /// </summary>
        private void DisplayNotification(int notificationDuration)
        {
            if (!actionButtons.Any() && !notificationHasCloseButton)
            {
                return;
            }

            if (toggleStripButton?.Owner?.FindForm() == null || toggleStripButton?.Owner == null || !toggleStripButton.Owner.Visible)
            {
                return;
            }
            
            // Title, content and link text are read now, but the link delegate calls GetUri when
            // clicked, so it reflects actionButtons at that moment. The close button is the Got it
            // button.
            var notification = new Notification(GetTitle(), GetContent(),
                Icons.ZenranixAssistBadge_Double, actionButtons,
                StyleSheet.LogicBotNotificationContentColor,
                notificationHasCloseButton ? logicBotNotificationButtonProvider.GotItButton() : null,
                GetLinkText(),
                delegate { urlOpener.OpenUrl(GetUri()); },
                notificationDuration
            );

            notificationManager.ShowNotification(toggleStripButton, notification, NotificationArrowPosition.Top);
        }

        /// <summary>
        /// Closes any notification open on the previous anchor before switching. A null button is
        /// accepted and only stops later notifications from showing.
        /// </summary>
        public void SetToggleButton(ToggleStripButton toggleStripButton)
        {
            CloseNotification();
            this.toggleStripButton = toggleStripButton;

            if (this.toggleStripButton == null)
            {
                return;
            }

            // Closing on dispose keeps a notification from staying attached to a removed button.
            this.toggleStripButton.OnDisposed += OnToggleButtonDisposed;
        }

        private void OnToggleButtonDisposed(object sender, EventArgs args)
        {
            CloseNotification();
        }
    }
}
