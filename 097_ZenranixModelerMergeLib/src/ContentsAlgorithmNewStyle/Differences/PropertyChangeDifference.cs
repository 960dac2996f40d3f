/*
 * Immutable record of one property's new value on an object, tagged with a PropertyKind.
 */
using System;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle.Differences
{
    public sealed class PropertyChangeDifference : IDifference
    {
        public PropertyChangeDifference(Guid id, string propertyName, IPropertyValue newValue, PropertyKind propertyKind)
        {
            ID = id;
            PropertyName = propertyName;
            NewValue = newValue;
            PropertyKind = propertyKind;
        }

        public Guid ID { get; }

        public string PropertyName { get; }

        public IPropertyValue NewValue { get; }

        public PropertyKind PropertyKind { get; }

        /// <summary>
        /// Equal only when ID, PropertyName (ordinal, two nulls match), NewValue by its own
        /// IsEqual, and PropertyKind all match; other and this NewValue are dereferenced, so
        /// neither may be null.
        /// </summary>
        public bool IsEqual(PropertyChangeDifference other)
        {
            return ID == other.ID
                && string.Equals(PropertyName, other.PropertyName)
                && NewValue.IsEqual(other.NewValue)
                && PropertyKind == other.PropertyKind;
        }
    }
}
