/*
 * Records, for one object identified by a Guid, the list of property changes found for it. The
 * builder gathers those changes one at a time and then wraps them, together with the Guid, in a
 * difference object.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle.Differences;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle
{
    public class ObjectChangeDifference : IDifference
    {
        private readonly Guid id;
        private readonly IReadOnlyList<PropertyChange> changes;

        public ObjectChangeDifference(Guid id, IReadOnlyList<PropertyChange> changes)
        {
            this.id = id;
            this.changes = changes;
        }

        public Guid ID => this.id;

        public IReadOnlyList<PropertyChange> Changes => this.changes;

        public override string ToString() =>
            $"ObjectChangeDifference for {this.id}; {this.changes.Count} changes";
    }

    internal class ObjectChangeDifferenceBuilder
    {
        private readonly Guid id;
        private readonly List<PropertyChange> propertyChanges;

        public ObjectChangeDifferenceBuilder(Guid id)
        {
            this.id = id;
            this.propertyChanges = new List<PropertyChange>();
        }

        /// <summary>
        /// Stays false until the first AddChange call, so a builder with no added change reports
        /// false.
        /// </summary>
        public bool HasChanges { get; private set; }

        public ObjectChangeDifferenceBuilder AddChange(PropertyChange propertyChange)
        {
            this.propertyChanges.Add(propertyChange);
            HasChanges = true;
            return this;
        }

        /// <summary>
        /// Passes the builder's own list rather than a copy, so changes added after Build also
        /// appear in the returned difference.
        /// </summary>
        public ObjectChangeDifference Build()
        {
            return new ObjectChangeDifference(this.id, this.propertyChanges);
        }
    }
}
