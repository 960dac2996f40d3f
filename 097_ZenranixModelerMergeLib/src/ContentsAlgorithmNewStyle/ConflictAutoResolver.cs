/*
 * Passes each conflict to the ordered-list handler. Conflicts it cannot handle pass through
 * unchanged; handled ones add merged groups and possibly a narrower leftover conflict.
 */
using System.Collections.Generic;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle.Differences;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle
{
    /// <summary>
    /// Handles conflicts in a predefined set of scenarios. All handled conflicts are marked as resolved.
    /// </summary>
    internal class ConflictAutoResolver
    {
        public ConflictAutoResolutionResult Resolve(IEnumerable<Conflict> conflicts)
        {
            var additionalAcceptedGroups = new List<DifferenceGroup>();
            var remainingConflicts = new List<Conflict>();

            foreach (var c in conflicts)
            {
                // Gives None unless a mine group and a head group each hold exactly one
                // ordered-list difference for the same container and property.
                var optionalHandler = MergeableOrderedListConflictHandler.TryCreate(c);

                if (!optionalHandler.HasValue)
                {
                    remainingConflicts.Add(c);
                    continue;
                }

                var handler = optionalHandler.Value;
                // Each matched pair yields one merged group, plus a conflict only when an add
                // couldn't be placed or the lists disagree apart from adds.
                var (additionalGroups, remaining) = handler.Handle();

                additionalAcceptedGroups.AddRange(additionalGroups);
                remainingConflicts.AddRange(remaining);
            }

            return new ConflictAutoResolutionResult(
                additionalAcceptedGroups,
                remainingConflicts);
        }
    }
}
