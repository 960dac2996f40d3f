/*
 * Recommends an export action using the defaults of the generic action base.
 */
using Zenranix.Modeler.Integration;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations
{
    public class ExportActionRecommendation : MicroflowActionRecommendation<ExportAction>
    {
    }
}
