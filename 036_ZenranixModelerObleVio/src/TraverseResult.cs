/*
 * Bundles the flows, objects and suggestion-point mapping produced by ModelWalker.Walk.
 */
namespace Zenranix.Modeler.ObleVio
{
    using System.Collections.Generic;
    using System.Linq;
    using Zenranix.Modeler.ObleVio.MarsService.Model;

    public class TraverseResult
    {
        public TraverseResult(IEnumerable<IMxFlow> flows, IEnumerable<IMxObject> objects, Dictionary<ISuggestionPoint, IMxFlow> suggestionPointFlowIdMapping)
        {
            // Flows and objects are copied into new lists, so later edits to the caller's
            // collections don't show here, while the mapping dictionary is kept by reference.
            Flows = flows.ToList();
            Objects = objects.ToList();
            this.SuggestionPointFlowIdMapping = suggestionPointFlowIdMapping;
        }

        public Dictionary<ISuggestionPoint, IMxFlow> SuggestionPointFlowIdMapping { get; set; }

        public IReadOnlyList<IMxFlow> Flows { get; }

        public IReadOnlyList<IMxObject> Objects { get; }
    }
}
