/*
 * Models merge conflicts as an abstract base with two kinds nested inside it, and the protected
 * constructor limits construction to derived types. Applicable wraps a list of sourced difference
 * groups; ListOrder names an object ID and list property together with the head-side and mine-side
 * list differences for that property.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle.Differences;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle
{
    public abstract class Conflict
    {
        protected Conflict()
        {
        }

        public class Applicable : Conflict
        {
            public Applicable(IReadOnlyList<DifferenceGroup.Sourced> differenceGroups)
            {
                DifferenceGroups = differenceGroups;
            }

            public IReadOnlyList<DifferenceGroup.Sourced> DifferenceGroups { get; }
        }

        public class ListOrder : Conflict
        {
            public ListOrder(Guid id, string propertyName, IMergeableListDifference headDiff, IMergeableListDifference mineDiff)
            {
                ID = id;
                PropertyName = propertyName;
                HeadDiff = headDiff;
                MineDiff = mineDiff;
            }

            public Guid ID { get; }
            public string PropertyName { get; }
            public IMergeableListDifference HeadDiff { get; }
            public IMergeableListDifference MineDiff { get; }
        }
    }
}
