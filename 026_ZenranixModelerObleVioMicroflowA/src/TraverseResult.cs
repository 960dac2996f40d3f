/*
 * Holds the outcome of traversing a microflow: its flows, its objects and a mapping from
 * suggestion points to flows. The constructor copies flows and objects into new lists, while the
 * mapping is stored as given.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist
{
    public class TraverseResult
    {
        /// <summary>
        /// Lookups rely on each key's equality; for SequenceFlowSuggestionPoint that is equality of
        /// the wrapped flow. The public setter lets the mapping be replaced after construction.
        /// </summary>
        public Dictionary<ISuggestionPoint, IMxFlow> SuggestionPointFlowIdMapping { get; set; }

        public IReadOnlyList<IMxFlow> Flows { get; }

        public IReadOnlyList<IMxObject> Objects { get; }

        public TraverseResult(IEnumerable<IMxFlow> flows, IEnumerable<IMxObject> objects, Dictionary<ISuggestionPoint, IMxFlow> suggestionPointFlowIdMapping)
        {
            Flows = flows.ToList();
            Objects = objects.ToList();
            SuggestionPointFlowIdMapping = suggestionPointFlowIdMapping;
        }
    }
}
