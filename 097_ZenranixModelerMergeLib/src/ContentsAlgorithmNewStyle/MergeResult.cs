/*
 * Holds the two merge outputs: the difference groups accepted without conflict and the conflicts
 * left to resolve. As a readonly struct, its copies share the same list references.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle
{
    public readonly struct MergeResult
    {
        public MergeResult(
            IReadOnlyList<DifferenceGroup> acceptedGroups,
            IReadOnlyList<Conflict> conflicts)
        {
            this.acceptedGroups = acceptedGroups;
            this.conflicts = conflicts;
        }

        public IReadOnlyList<DifferenceGroup> AcceptedGroups => acceptedGroups;

        public IReadOnlyList<Conflict> Conflicts => conflicts;

        private readonly IReadOnlyList<DifferenceGroup> acceptedGroups;

        private readonly IReadOnlyList<Conflict> conflicts;
    }
}
