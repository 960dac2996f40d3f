/*
 * Collects the places in one microflow where a suggestion can be offered. There are three kinds:
 * sequence flows whose two ends share a container, looped activities with no objects inside, and
 * each flow an object reports as missing. GetSuggestionPoints joins the three in that order.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Flows;

namespace Zenranix.Modeler.ObleVio
{
    public class ObleVioSuggestionPointFinder : IObleVioSuggestionPointFinder
    {
        private readonly IMicroflowBase microflow;

        public ObleVioSuggestionPointFinder(IMicroflowBase microflow)
        {
            this.microflow = microflow;
        }

        private IEnumerable<ISuggestionPoint> GetFlowSuggestionPoints()
        {
            // The filtered flows are materialized before they are wrapped, so the flow set is read
            // once per call.
            return microflow.GetSequenceFlows()
                .Where(x => x.Origin.Container == x.Destination.Container)
                .ToList()
                .Select(flow => new SequenceFlowSuggestionPoint(flow));
        }

        private IEnumerable<ISuggestionPoint> GetLoopSuggestionPoints()
        {
            IEnumerable<LoopedActivity> loopedActivities = microflow.GetAllStorageObjects<LoopedActivity>();
            // Only empty loops become points, and a loop holding any object gives none.
            return loopedActivities.Where(loop => loop.Objects.Count() == 0)
                .Select(loop => new LoopSuggestionPoint(loop));
        }

        private IEnumerable<ISuggestionPoint> GetGhostSuggestionPoints()
        {
            // One object can yield several points, one for each missing flow, and objects with no
            // missing flows are dropped.
            return microflow.GetAllStorageObjects<IMicroflowObject>()
                .Select(x => new { MicroflowObject = x, MissingFlows = x.GatherMissingFlows() })
                .Where(x => x.MissingFlows.Any())
                .SelectMany(x => x.MissingFlows.Select(y => new GhostSuggestionPoint(x.MicroflowObject, y)));
        }

        public IReadOnlyList<ISuggestionPoint> GetSuggestionPoints()
        {
            // ToList evaluates all three deferred queries now, so the result reflects the
            // microflow at the moment of this call.
            return GetFlowSuggestionPoints().Concat(GetLoopSuggestionPoints()).Concat(GetGhostSuggestionPoints()).ToList();
        }
    }
}
