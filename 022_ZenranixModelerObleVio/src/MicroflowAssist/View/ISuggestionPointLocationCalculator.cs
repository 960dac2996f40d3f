/*
 * Maps each given suggestion point to a location computed within the given microflow, and returns
 * the results keyed by that point.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.View
{
    public interface ISuggestionPointLocationCalculator
    {
        Dictionary<ISuggestionPoint, SuggestionPointLocation> CalculateLocations(IReadOnlyList<ISuggestionPoint> suggestionPoints, IMicroflowBase microflow);
    }
}
