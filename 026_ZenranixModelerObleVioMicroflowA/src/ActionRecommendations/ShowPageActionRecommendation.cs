using Zenranix.Modeler.WebUI.MicroflowActions.ShowPageActions;
using Microflows = Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations
{
    /// <summary>
    /// Nothing is preset here. The page is chosen later in the modal editor.
    /// </summary>
    public class ShowPageActionRecommendation : MicroflowActionRecommendation<ShowPageAction>
    {
        //The actual show page action is configured afterwards with a modal editor. Unfortunately.
        //You can't configure anything about a show page activity before you've inserted it and opened up the modal.
    }
}
