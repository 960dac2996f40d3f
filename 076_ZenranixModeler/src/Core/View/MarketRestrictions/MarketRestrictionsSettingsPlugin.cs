/*
 * Startup plugin that forces the EnableZenranixAssist setting off whenever the market restrictions
 * disable that feature.
 */
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Plugins.Gui;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Settings;

namespace Zenranix.Modeler.Core.View.MarketRestrictions
{
    [Service]
    internal class MarketRestrictionsSettingsPlugin : GuiPluginBase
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
            var modelerSettings = modelerSettingsManager.Settings;
            // The setting is only ever cleared here. Without the restriction, the stored value is
            // left as it was, so this code never turns the feature back on.
            if (marketRestrictions.ZenranixAssistDisabled)
            {
                modelerSettings.EnableZenranixAssist = false;
            }
        }
    }
}
