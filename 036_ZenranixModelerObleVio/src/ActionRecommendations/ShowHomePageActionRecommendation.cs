/*
 * Inserts a show-home-page action, overriding NeedsUserInput to false and inheriting everything
 * else.
 */
using System;
using Zenranix.Modeler.WebUI.MicroflowActions.ShowHomePageActions;
using Console = Zenranix.Modeler.Utility.Console;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations
{
    public class ShowHomePageActionRecommendation : MicroflowActionRecommendation<ShowHomePageAction>
    {
        protected override bool NeedsUserInput => false;
    }
}
