/*
 * Base for every kind of property change: it keeps the property name and exposes a comparer built
 * on each subclass's IsEqual.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle
{
    public abstract class PropertyChange
    {
        public abstract bool IsEqual(PropertyChange change);

        protected PropertyChange(string propertyName)
        {
            this.propertyName = propertyName;
        }

        private readonly string propertyName;

        public string PropertyName => this.propertyName;

        /// <summary>
        /// The comparer calls IsEqual on its first argument, so equality is decided by that
        /// change's own type check and fields.
        /// </summary>
        public static IEqualityComparer<PropertyChange> EqualityComparer { get; } =
            new GenericEqualityComparer<PropertyChange>((c1, c2) => c1.IsEqual(c2));
    }
}
