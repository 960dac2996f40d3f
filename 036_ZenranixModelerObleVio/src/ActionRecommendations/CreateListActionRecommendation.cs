/*
 * Offers list creation with its own description; insertion and setup come from the generic action
 * base.
 */
using System;
using Zenranix.Modeler.Microflows.Actions;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations
{
    public class CreateListActionRecommendation : MicroflowActionRecommendation<CreateListAction>
    {
        public override String Description => "Create list";
    }
}
