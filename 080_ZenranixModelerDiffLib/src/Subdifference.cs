using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DiffLib
{
    /// <summary>
    /// Represents the changes that a child object has undergone. Not used for changes to the primary
    /// unit, only its sub-units.
    /// </summary>
    internal class Subdifference
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Subdifference"/> class.
        /// </summary>
        /// <param name="propertyName">Name of the property of the parent object referring to the changed
        /// object through the child object ID.</param>
        /// <param name="listIndex">The index of this child object in the parent's list property, if any.</param>
        /// <param name="difference">The structured difference on the child object.</param>
        public Subdifference( string propertyName, Option<int> listIndex, StructuredDifference difference )
        {
            // The values are stored as given; propertyName and difference are not checked for
            // null.
            this.PropertyName = propertyName;
            // None for a single-reference property, Some with the position for an entry in a list
            // property.
            this.ListIndex = listIndex;
            // This nests one structured difference inside another, so a tree of Subdifferences
            // mirrors the path from the unit down to the changed descendant.
            this.Difference = difference;
        }

        /// <summary>
        /// Gets the name of the property of the parent object referring to the changed object through the child
        /// object ID.
        /// </summary>
        public string PropertyName { get; }

        /// <summary>
        /// Gets the index of this child object in the parent's list property, if any.
        /// </summary>
        public Option<int> ListIndex { get; }

        /// <summary>
        /// Gets the structured difference on the child object that this difference indicates a change has
        /// happened to.
        /// </summary>
        public StructuredDifference Difference { get; }
    }
}
