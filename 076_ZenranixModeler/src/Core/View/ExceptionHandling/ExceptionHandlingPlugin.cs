/*
 * Receives the exception-handling services through constructor injection and hands them to the
 * static ExceptionHandler when the plugin is initialised. Until Init runs, ExceptionHandler works
 * in its degraded early mode, without custom handlers or analytics.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ExceptionHandling
{
    [Service]
    public class ExceptionHandlingPlugin : PluginBase<ExceptionHandlingPlugin>
    {
        private IEnumerable<ICustomExceptionHandler> customExceptionHandlers;
        private IOopsCrashAnalyticsEventSender oopsCrashAnalyticsEventSender;
        private IAnalyticsEventManager analyticsEventManager;
        private IUnhandledExceptionDisplayer unhandledExceptionDisplayer;

        public ExceptionHandlingPlugin(IEnumerable<ICustomExceptionHandler> customExceptionHandlers, IOopsCrashAnalyticsEventSender oopsCrashAnalyticsEventSender, IAnalyticsEventManager analyticsEventManager, IUnhandledExceptionDisplayer unhandledExceptionDisplayer)
        {
            this.customExceptionHandlers = customExceptionHandlers;
            this.oopsCrashAnalyticsEventSender = oopsCrashAnalyticsEventSender;
            this.analyticsEventManager = analyticsEventManager;
            this.unhandledExceptionDisplayer = unhandledExceptionDisplayer;
        }

        /// <summary>
        /// This call is what sets ExceptionHandler's initialised flag; constructing the plugin
        /// alone does not.
        /// </summary>
        public override void Init()
        {
            ExceptionHandler.Init(customExceptionHandlers, oopsCrashAnalyticsEventSender, analyticsEventManager, unhandledExceptionDisplayer);
        }
    }
}
