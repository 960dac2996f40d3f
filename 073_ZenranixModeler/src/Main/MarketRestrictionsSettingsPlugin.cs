/*
 * At plugin initialization, turns the assist setting off in the shared modeler settings when
 * market restrictions disable it. Otherwise the stored value is left as it is. This code never
 * switches the setting back on, so a user value of false survives as well.
 */
using Zenranix.Modeler.Plugins.Gui;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Settings;

namespace Zenranix.Modeler.Main
{
    [Service]
    class MarketRestrictionsSettingsPlugin : GuiPluginBase
    {
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IMarketRestrictions marketRestrictions;

        public MarketRestrictionsSettingsPlugin(IModelerSettingsManager modelerSettingsManager, IMarketRestrictions marketRestrictions)
        {
            this.modelerSettingsManager = modelerSettingsManager;
            this.marketRestrictions = marketRestrictions;
        }

        public override void Init()
        {
            var settings = modelerSettingsManager.Settings;
            if (marketRestrictions.ZenranixAssistDisabled)
            {
                settings.EnableZenranixAssist = false;
            }
        }
    }
}
