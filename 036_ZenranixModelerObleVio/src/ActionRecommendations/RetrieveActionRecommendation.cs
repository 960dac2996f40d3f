/*
 * Recommends retrieving from the database. On insertion, the action gets a database retrieve
 * source whose range is a constant range.
 */
using System;
using Zenranix.Modeler.Microflows.Actions;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations
{
    public class RetrieveActionRecommendation : MicroflowActionRecommendation<RetrieveAction>
    {
        public override String Description
            => "Retrieve from database";

        public override String RecommendationGroup
            => "Retrieve from database";


        protected override void ConfigureAction(RetrieveAction action)
        {
            base.ConfigureAction(action);
            var retrieveSource = new DatabaseRetrieveSource(action);
            // The range is owned by the retrieve source, and SingleObject false selects multiple
            // objects rather than one.
            retrieveSource.Range = new ConstantRange(retrieveSource)
            {
                SingleObject = false
            };

            // Assigned only after the range is set, so the action receives a fully built source.
            action.RetrieveSource = retrieveSource;
        }
    }
}
