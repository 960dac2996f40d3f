/*
 * Recommends logging a message at the level carried by its model. When the action is inserted, the
 * model's level is converted with GetLogLevel. The log node becomes an expression built from the
 * name of the module containing the action. Stack-trace inclusion is switched on for the error and
 * critical levels only.
 */
using System;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.ObleVio.MarsService;
using Zenranix.Modeler.ObleVio.MarsService.Model.Actions;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations
{
    public class LogMessageActionRecommendation : MicroflowActionRecommendation<LogMessageAction>
    {
        private readonly LogMessageActionModel logMessageAction;

        public LogMessageActionRecommendation(LogMessageActionModel logMessageAction)
        {
            this.logMessageAction = logMessageAction;
        }

        public override String Description
            => string.Format("Log {0} message", this.logMessageAction.Level);

        /// <summary>
        /// Uses ToSingleGeneric with a maximum size of 6, instead of the base default of 5.
        /// </summary>
        public override RecommendationGroupProperties GroupProperties =>
            new RecommendationGroupProperties(RecommendationTruncationMode.ToSingleGeneric, 6);

        protected override void ConfigureAction(LogMessageAction action)
        {
            base.ConfigureAction(action);
            action.Level = this.logMessageAction.Level.GetLogLevel();
            action.Node = MicroflowExpression.FromString(action.GetModule().Name);
            // Reads the level set two lines above. Error or Critical gives true, and any other
            // level gives false.
            action.IncludeLatestStackTrace = action.Level == LogLevel.Error || action.Level == LogLevel.Critical;
        }
    }
}
