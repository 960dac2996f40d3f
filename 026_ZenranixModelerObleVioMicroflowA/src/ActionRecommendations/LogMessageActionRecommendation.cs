/*
 * Recommends a log message action at the level given by a service model. It names the log node
 * after the module that holds the action and turns on stack traces for severe levels.
 */
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations
{
    public class LogMessageActionRecommendation : MicroflowActionRecommendation<LogMessageAction>
    {
        private readonly LogMessageActionModel logMessageAction;

        public LogMessageActionRecommendation(LogMessageActionModel logMessageAction)
        {
            this.logMessageAction = logMessageAction;
        }

        public override string Description => $"Log {logMessageAction.Level} message";

        /// <summary>
        /// Uses ToSingleGeneric with a maximum size of 6 rather than the default of 5.
        /// </summary>
        public override RecommendationGroupProperties GroupProperties =>
            new RecommendationGroupProperties(RecommendationTruncationMode.ToSingleGeneric,
                maximumSize: 6);

        protected override void ConfigureAction(LogMessageAction action)
        {
            base.ConfigureAction(action);
            action.Level = logMessageAction.Level.GetLogLevel();
            // The node is a string literal expression; for a module named Sales it becomes
            // 'Sales', quotes included.
            action.Node = MicroflowExpression.FromString("'" + action.GetModule().Name + "'");
            // Stack traces are included only for the Error and Critical levels. The check uses the
            // converted level already set on the action a few lines above.
            action.IncludeLatestStackTrace = action.Level == LogLevel.Error ||
                                             action.Level == LogLevel.Critical;
        }
    }
}
