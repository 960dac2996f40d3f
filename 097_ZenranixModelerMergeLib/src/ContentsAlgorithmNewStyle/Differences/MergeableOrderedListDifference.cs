using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle.Differences
{
    /// <summary>
    /// Describes a change to an ordered collection containing elements ony of the same specific type.
    /// This change can describe elements being added or removed anywhere in the collection,
    /// including at the start or end of the collection.
    /// </summary>
    public class MergeableOrderedListDifference : IDifference
    {
        private readonly Guid containerID;

        private readonly string propertyName;

        private readonly ObjectList finalList;

        private readonly IReadOnlyList<MergeableOrderedListAddition> adds;

        private readonly IReadOnlyList<Guid> removes;

        public MergeableOrderedListDifference(
            Guid containerID,
            string propertyName,
            ObjectList finalList,
            IReadOnlyList<MergeableOrderedListAddition> adds,
            IReadOnlyList<Guid> removes)
        {
            this.containerID = containerID;
            this.propertyName = propertyName;
            this.finalList = finalList;
            this.adds = adds;
            this.removes = removes;
        }

        public Guid ID => this.containerID;

        public string PropertyName => this.propertyName;

        /// <summary>
        /// The full ordered list of element IDs after this change; the conflict handler builds its
        /// merged result from this list.
        /// </summary>
        public ObjectList FinalList => this.finalList;

        public IReadOnlyList<MergeableOrderedListAddition> Adds => this.adds;

        public IReadOnlyList<Guid> Removes => this.removes;

        public bool IsEqual(MergeableOrderedListDifference other)
        {
            // Adds and Removes are not compared, so two differences with the same container,
            // property and final list count as equal even if they got there by different edits.
            return this.containerID == other.containerID
                   && string.Equals(this.propertyName, other.propertyName)
                   && this.finalList.IsEqual(other.finalList);
        }
    }
}
