/*
 * Abstract base for diff items that change one named property of the object with the diff item's
 * ID, carrying mergeability and independent-properties flags fixed at construction.
 */
using System;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithm.Diff
{
    public abstract class ChangeItem : DiffItem
    {
        protected ChangeItem(Guid id, string propertyName, bool isMergeable, bool independentProperties)
            : base(id)
        {
            IndependentProperties = independentProperties;
            IsMergeable = isMergeable;
            PropertyName = propertyName;
        }

        public string PropertyName { get; }
        public bool IsMergeable { get; }

        public bool IndependentProperties { get; }
    }
}
