using System;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle.Differences
{
    /// <summary>
    /// Describes a single element added to an ordered list, together with its neighbours at the time of the addition.
    /// </summary>
    public struct MergeableOrderedListAddition
    {
        /// <summary>
        /// Guid.Empty in PreviousElementID means the element was added at the start of the list; in
        /// NextElementID, that it was added at the end.
        /// </summary>
        public Guid AddedID;

        public Guid PreviousElementID;

        public Guid NextElementID;
    }
}
