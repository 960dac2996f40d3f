/*
 * Adds an "ObleVio Logic Bot" submenu with two items to the developer menu. One turns the assist
 * back on, clears the flags that record which Logic Bot notifications were already shown, and
 * saves the settings. The other sets MARS request and response logging on the shared network
 * logger from the item's checked state.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService;
using Zenranix.Modeler.Utility;
using Keys = System.Windows.Forms.Keys;

namespace Zenranix.Modeler.ObleVio.LogicBot.View.Notifications
{
    [Service]
    class LogicBotMenuItemsProvider : IDevMenuProvider
    {
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IMarsNetworkLogger marsNetworkLogger;

        public LogicBotMenuItemsProvider(IModelerSettingsManager modelerSettingsManager, IMarsNetworkLogger marsNetworkLogger)
        {
            this.modelerSettingsManager = modelerSettingsManager;
            this.marsNetworkLogger = marsNetworkLogger;
        }

        /// <summary>
        /// Returns a single parent item. ToArray builds its children eagerly, so each enumeration
        /// of this sequence creates new menu objects.
        /// </summary>
        public IEnumerable<ToolStripItem> CreateItems()
        {
            yield return new ToolStripMenuItem("ObleVio Logic Bot", null, CreateSubItems().ToArray());
        }

        private IEnumerable<ToolStripItem> CreateSubItems()
        {
            yield return DevMenuPlugin.CreateItem("Reset Logic Bot Notifications one-time setting", Keys.None, ResetLogicBotNotifications);
            yield return DevMenuPlugin.CreateToggleableItem("Log MARS requests and responses", ToggleMarsLogging, false);
        }

        /// <summary>
        /// The logger takes its value from Checked instead of flipping a stored flag, so it follows
        /// whatever the menu item shows.
        /// </summary>
        private void ToggleMarsLogging(ToolStripMenuItem menuItem)
        {
            marsNetworkLogger.IsWritingToLogEnabled = menuItem.Checked;
        }

        /// <summary>
        /// Clears the until-next-launch flag and the three "notification displayed" flags, then
        /// calls SaveSettings once so all five changes are written together.
        /// </summary>
        private void ResetLogicBotNotifications()
        {
            modelerSettingsManager.Settings.EnableZenranixAssist = true;
            modelerSettingsManager.Settings.DisableZenranixAssistUntilNextLaunch = false;
            modelerSettingsManager.Settings.ZenranixAssistImprovementsNotificationDisplayed = false;
            modelerSettingsManager.Settings.EnableZenranixAssistNotificationDisplayed = false;
            modelerSettingsManager.Settings.ZenranixAssistSignInNotificationDisplayed = false;
            modelerSettingsManager.SaveSettings();
        }
    }
}
