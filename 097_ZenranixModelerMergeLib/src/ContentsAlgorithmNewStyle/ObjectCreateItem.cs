/*
 * Describes one object to be created as a merge change: its Guid, a type name and the property
 * values it starts with, all held in read-only fields set by the constructor. IsEqual compares all
 * three, and the static EqualityComparer wraps IsEqual so that lists of create items can be
 * compared element by element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle
{
    public class ObjectCreateItem
    {
        #region --- Properties ---

        private readonly Guid id;
        private readonly string type;
        private readonly IReadOnlyList<PropertyChange> initialValues;

        public ObjectCreateItem(Guid id, string type, IReadOnlyList<PropertyChange> initialValues)
        {
            this.id = id;
            this.type = type;
            this.initialValues = initialValues;
        }

        public Guid ID
        {
            get { return id; }
        }

        public string Type
        {
            get { return type; }
        }

        public IReadOnlyList<PropertyChange> InitialValues
        {
            get { return initialValues; }
        }

        #endregion

        #region --- Member functions ---

        public bool IsEqual(ObjectCreateItem other)
        {
            // Order of initial values matters, so the same changes in a different order make the
            // items unequal. A null other gives false, and type uses ordinal, case-sensitive
            // comparison.
            return other != null
                   && id == other.id
                   && string.Equals(type, other.type)
                   && initialValues.SequenceEqual(other.initialValues, PropertyChange.EqualityComparer);
        }

        #endregion

        #region --- Equality comparer ---

        public static IEqualityComparer<ObjectCreateItem> EqualityComparer { get; } =
            new GenericEqualityComparer<ObjectCreateItem>((ci1, ci2) => ci1.IsEqual(ci2), null);

        #endregion
    }
}
