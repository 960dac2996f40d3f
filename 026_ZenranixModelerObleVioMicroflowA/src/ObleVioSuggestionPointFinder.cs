/*
 * Collects the places in a microflow where a new object could be suggested. These are sequence
 * flows whose two ends share a container, loops that hold no objects, and each missing flow
 * reported by a microflow object. GetSuggestionPoints joins the three sets in that order and turns
 * them into a list. The microflow is fixed when the finder is built.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist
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
            return microflow
                .GetSequenceFlows()
                .Where(x => x.Origin.Container == x.Destination.Container)
                .ToList()
                .Select(flow => new SequenceFlowSuggestionPoint(flow));
        }

        private IEnumerable<ISuggestionPoint> GetLoopSuggestionPoints()
        {
            return microflow
                .GetAllStorageObjects<Microflows.Loops.LoopedActivity>()
                .Where(loop => loop.Objects.Count() == 0)
                .Select(loop => new LoopSuggestionPoint(loop));
        }

        private IEnumerable<ISuggestionPoint> GetGhostSuggestionPoints()
        {
            // GatherMissingFlows is called once per object and the result is kept in the anonymous
            // type, so Any and SelectMany reuse it. An object with two missing flows yields two
            // ghost points.
            return microflow
                 .GetAllStorageObjects<IMicroflowObject>()
                 .Select(x => new { MicroflowObject = x, MissingFlows = x.GatherMissingFlows() })
                 .Where(x => x.MissingFlows.Any())
                 .SelectMany(x => x.MissingFlows.Select(y => new GhostSuggestionPoint(x.MicroflowObject, y)));
        }

        /// <summary>
        /// ToList forces the lazy queries to run now, so callers get a fixed list ordered flows,
        /// loops, then ghosts.
        /// </summary>
        public IReadOnlyList<ISuggestionPoint> GetSuggestionPoints() => (
            GetFlowSuggestionPoints()
            .Concat(GetLoopSuggestionPoints())
            .Concat(GetGhostSuggestionPoints())).ToList();
    }
}
