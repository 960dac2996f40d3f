/*
 * Offers closing the current page as a recommended action, in a group of its own named after its
 * description, with no user input asked afterwards.
 */
using System;
using Zenranix.Modeler.WebUI.MicroflowActions.CloseFormActions;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations
{
    public class CloseFormActionRecommendation : MicroflowActionRecommendation<CloseFormAction>
    {
        public override String Description => "Close current page";

        protected override Boolean NeedsUserInput => false;

        public override String RecommendationGroup => Description;
    }
}
