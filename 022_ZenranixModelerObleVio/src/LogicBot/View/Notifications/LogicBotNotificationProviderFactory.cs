/*
 * Creates Logic Bot notification providers from the dependencies injected into this service. It
 * holds the dependencies only to pass them on. Each provider subscribes to the editor, switch and
 * sign-in events in its own constructor.
 */
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.ObleVio.LogicBot.AssistSwitch;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.NotificationWindows;
using Zenranix.Modeler.Utility.Settings;
using Zenranix.Modeler.UserManagement;

namespace Zenranix.Modeler.ObleVio.LogicBot.View.Notifications
{
    [Service]
    public class LogicBotNotificationProviderFactory : ILogicBotNotificationProviderFactory
    {
        private readonly INotificationWindowManager notificationManager;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly ISignInManager signInManager;
        /// <summary>
        /// Kept only to pass to each provider, which subscribes to its active-editor event.
        /// </summary>
        private readonly IDocumentControlManager tabbedEditorManager;
        private readonly IMarketRestrictions marketRestrictions;
        private readonly IUrlOpener urlOpener;
        private readonly IAssistSwitch assistSwitch;
        private readonly ILogicBotNotificationButtonProvider logicBotNotificationButtonProvider;

        public LogicBotNotificationProviderFactory(INotificationWindowManager notificationManager, IModelerSettingsManager modelerSettingsManager, ISignInManager signInManager,
            IDocumentControlManager tabbedEditorManager, IMarketRestrictions marketRestrictions, IUrlOpener urlOpener, IAssistSwitch assistSwitch,
            ILogicBotNotificationButtonProvider logicBotNotificationButtonProvider)
        {
            this.notificationManager = notificationManager;
            this.modelerSettingsManager = modelerSettingsManager;
            this.signInManager = signInManager;
            this.tabbedEditorManager = tabbedEditorManager;
            this.marketRestrictions = marketRestrictions;
            this.urlOpener = urlOpener;
            this.assistSwitch = assistSwitch;
            this.logicBotNotificationButtonProvider = logicBotNotificationButtonProvider;
        }

        /// <summary>
        /// Returns a new provider on every call, and each one registers its own event handlers. Two
        /// calls therefore give two providers that both react to the same events, each needing its
        /// own SetToggleButton call before it can show anything.
        /// </summary>
        public ILogicBotNotificationProvider CreateLogicBotNotificationProvider()
        {
            return new LogicBotNotificationProvider(notificationManager, modelerSettingsManager, signInManager, tabbedEditorManager, marketRestrictions, urlOpener, assistSwitch, logicBotNotificationButtonProvider);
        }
    }
}
