using System;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle
{
    public class ObjectValuePropertyChange : PropertyChange
    {
        private readonly Guid newID;

        public ObjectValuePropertyChange(string propertyName, Guid newID) : base(propertyName)
        {
            this.newID = newID;
        }

        public Guid NewID => this.newID;

        /// <summary>
        /// Requires the same subclass and property name; Guids compare by value, so two empty Guids
        /// count as equal.
        /// </summary>
        public override bool IsEqual(PropertyChange change) =>
            change is ObjectValuePropertyChange occ && string.Equals(this.PropertyName, occ.PropertyName) &&
            newID == occ.newID;
    }
}
