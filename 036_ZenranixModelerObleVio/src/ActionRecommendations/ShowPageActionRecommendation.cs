/*
 * Recommends a show-page action, inheriting all behaviour and adding no members.
 */
using System;
using Zenranix.Modeler.WebUI.MicroflowActions.ShowPageActions;
using Console = Zenranix.Modeler.Utility.Console;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations
{
    public class ShowPageActionRecommendation : MicroflowActionRecommendation<ShowPageAction>
    {
    }
}
