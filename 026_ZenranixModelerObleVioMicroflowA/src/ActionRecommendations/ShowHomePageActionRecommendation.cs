/*
 * Recommends a show home page action that, with NeedsUserInput false, is reported as complete
 * after insertion.
 */
using Zenranix.Modeler.WebUI.MicroflowActions.ShowHomePageActions;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations
{
    public class ShowHomePageActionRecommendation : MicroflowActionRecommendation<ShowHomePageAction>
    {
        protected override bool NeedsUserInput => false;
    }
}
