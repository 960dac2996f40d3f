/*
 * Contracts for finding a microflow's suggestion points: the factory creates a finder for one
 * microflow, so the finder's query takes no arguments.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist
{
    public interface IObleVioSuggestionPointFinderFactory
    {
        IObleVioSuggestionPointFinder Create(IMicroflowBase microflowBase);
    }

    public interface IObleVioSuggestionPointFinder
    {
        IReadOnlyList<ISuggestionPoint> GetSuggestionPoints();
    }
}
