/*
 * Recommends a create-list action, using only the base configuration.
 */
using Zenranix.Modeler.Microflows.Actions;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations
{
    public class CreateListActionRecommendation : MicroflowActionRecommendation<CreateListAction>
    {
        public override string Description => "Create list";
    }
}
