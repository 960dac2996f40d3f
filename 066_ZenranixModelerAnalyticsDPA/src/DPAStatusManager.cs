/*
 * Decides whether analytics events may be sent, based on the user's send setting, a settable
 * override and a market restriction.
 */
using Zenranix.Common;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Settings;

namespace Zenranix.Modeler.Analytics.DPA
{
    [Service]
    internal class DPAStatusManager : IDPAStatusManager
    {
        private readonly IMarketRestrictions marketRestrictions;
        private readonly IModelerSettingsManager modelerSettingsManager;

        public DPAStatusManager(IMarketRestrictions marketRestrictions,
            IModelerSettingsManager modelerSettingsManager)
        {
            this.marketRestrictions = marketRestrictions;
            this.modelerSettingsManager = modelerSettingsManager;
        }

        /// <summary>
        /// The override can enable sending when the user setting is off, but the market restriction
        /// turns it off in every case; setting off, override on and no restriction gives true.
        /// </summary>
        public bool IsDpaEnabled => (modelerSettingsManager.Settings.SendAnalyticsEvents || OverrideDpaOptOut) &&
                                    !marketRestrictions.DPAAnalyticsDisabled;

        public bool OverrideDpaOptOut { get; set; }
    }
}
