/*
 * Wraps a show-message model as a recommendation for a show-message action, copying its settings
 * onto the action when it is configured.
 */
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions;
using Zenranix.Modeler.WebUI.MicroflowActions.ShowMessageActions;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations
{
    public class ShowMessageActionRecommendation : MicroflowActionRecommendation<ShowMessageAction>
    {
        private readonly ShowMessageActionModel showMessageAction;

        public ShowMessageActionRecommendation(ShowMessageActionModel showMessageAction)
        {
            this.showMessageAction = showMessageAction;
        }

        /// <summary>
        /// The description embeds the name of the model's message type, as produced by ToString.
        /// </summary>
        public override string Description => $"Show {showMessageAction.Type.ToString()} message";

        protected override void ConfigureAction(ShowMessageAction action)
        {
            // Base configuration runs first, and the message type and blocking flag copied from
            // the model are applied after it.
            base.ConfigureAction(action);

            action.Type = showMessageAction.Type.GetShowMessageType();
            action.Blocking = showMessageAction.Blocking;
        }
    }
}
