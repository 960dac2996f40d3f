/*
 * Wraps a list of differences that are handled as one unit, either plain or tagged with the
 * DifferenceSource it came from.
 */
using System.Collections.Generic;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle.Differences;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle
{
    public abstract class DifferenceGroup
    {
        /// <summary>
        /// The constructor is private, so only the nested Plain and Sourced classes can derive from
        /// DifferenceGroup, and these two are the only kinds of group.
        /// </summary>
        private DifferenceGroup(IReadOnlyList<IDifference> differences)
        {
            Differences = differences;
        }

        public IReadOnlyList<IDifference> Differences { get; }

        public sealed class Plain : DifferenceGroup
        {
            public Plain(IReadOnlyList<IDifference> differences) : base(differences)
            {
            }
        }

        public sealed class Sourced : DifferenceGroup
        {
            public Sourced(DifferenceSource source, IReadOnlyList<IDifference> differences) : base(differences)
            {
                Source = source;
            }

            public DifferenceSource Source { get; }
        }
    }
}
