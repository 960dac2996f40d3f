/*
 * Recommends a show-message action built from a model. The model's type drives the description
 * text and is converted with GetShowMessageType when the action is configured, and its blocking
 * flag is copied across.
 */
using System;
using Zenranix.Modeler.ObleVio.MarsService;
using Zenranix.Modeler.ObleVio.MarsService.Model.Actions;
using Zenranix.Modeler.WebUI.MicroflowActions.ShowMessageActions;
using Console = Zenranix.Modeler.Utility.Console;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations
{
    public class ShowMessageActionRecommendation : MicroflowActionRecommendation<ShowMessageAction>
    {
        private readonly ShowMessageActionModel showMessageAction;

        public ShowMessageActionRecommendation(ShowMessageActionModel showMessageAction)
        {
            this.showMessageAction = showMessageAction;
        }

        public override string Description
        {
            // The type is rendered by string concatenation, giving "Show <type> message".
            get { return "Show " + this.showMessageAction.Type + " message"; }
        }

        protected override void ConfigureAction(ShowMessageAction action)
        {
            // The base configuration runs before type and blocking are set here.
            base.ConfigureAction(action);

            action.Type = showMessageAction.Type.GetShowMessageType();
            action.Blocking = showMessageAction.Blocking;
        }
    }
}
