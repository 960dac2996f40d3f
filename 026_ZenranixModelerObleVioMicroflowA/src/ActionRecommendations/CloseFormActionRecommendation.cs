/*
 * Recommends a close-page action that needs no user input and has no settings of its own.
 */
using Zenranix.Modeler.WebUI.MicroflowActions.CloseFormActions;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations
{
    public class CloseFormActionRecommendation : MicroflowActionRecommendation<CloseFormAction>
    {
        public override string Description => "Close current page";
        protected override bool NeedsUserInput => false;
        /// <summary>
        /// The group label is the same text as the description.
        /// </summary>
        public override string RecommendationGroup => Description;
    }
}
