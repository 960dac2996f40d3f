/*
 * Recommends a database retrieve whose source is configured to return a list rather than a single
 * object.
 */
using Zenranix.Modeler.Microflows.Actions;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations
{
    public class RetrieveActionRecommendation : MicroflowActionRecommendation<RetrieveAction>
    {
        public override string Description => "Retrieve from database";

        public override string RecommendationGroup => "Retrieve from database";

        protected override void ConfigureAction(RetrieveAction action)
        {
            base.ConfigureAction(action);

            var databaseRetrieveSource = new DatabaseRetrieveSource(action);
            // The range is created with the new source as its parent and set to SingleObject false
            // before the source is assigned to the action.
            databaseRetrieveSource.Range = new ConstantRange(databaseRetrieveSource)
            {
                SingleObject = false
            };
            action.RetrieveSource = databaseRetrieveSource;
        }
    }
}
