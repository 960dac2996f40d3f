/*
 * Plugin whose Init passes the injected dialog, analytics and market restriction services to the
 * static ExceptionHandler. The handler therefore receives its dependencies only once this plugin
 * is initialised.
 */
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.ExceptionHandling;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Settings;

namespace Zenranix.Modeler.Core.View.ExceptionHandling
{
    [Service]
    public class ExceptionHandlingPlugin : PluginBase<ExceptionHandlingPlugin>
    {
        private readonly IDialogManager dialogManager;
        private readonly IAnalyticsEventManager analyticsEventManager;
        private readonly IMarketRestrictions marketRestrictions;

        /// <summary>
        /// Services arrive through constructor injection and are held only until Init forwards
        /// them.
        /// </summary>
        public ExceptionHandlingPlugin(IDialogManager dialogManager, IAnalyticsEventManager analyticsEventManager, IMarketRestrictions marketRestrictions)
        {
            this.dialogManager = dialogManager;
            this.analyticsEventManager = analyticsEventManager;
            this.marketRestrictions = marketRestrictions;
        }

        public override void Init()
        {
            ExceptionHandler.Init(dialogManager, analyticsEventManager, marketRestrictions);
        }
    }
}
