/*
 * Recommends an export action, leaving its description, group and setup to the generic action
 * base.
 */
using Zenranix.Modeler.Integration;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations
{
    public class ExportActionRecommendation : MicroflowActionRecommendation<ExportAction>
    {
    }
}
