/*
 * Maps suggestion points to on-canvas locations within a given microflow.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio.View
{
    /// <summary>
    /// Points that get no location may be left out of the returned dictionary.
    /// </summary>
    public interface ISuggestionPointLocationCalculator
    {
        Dictionary<ISuggestionPoint, SuggestionPointLocation> CalculateLocations(
            IReadOnlyList<ISuggestionPoint> suggestionPoints,
            IMicroflowBase microflow);
    }
}
