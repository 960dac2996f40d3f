/*
 * Property value that holds an ordered list of primitive values. Equality is element by element,
 * using the same rules as PrimitiveValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle
{
    public sealed class PrimitiveList : IPropertyValue
    {
        #region Constructors

        public PrimitiveList(IReadOnlyList<object> values)
        {
            this.values = values;
        }

        #endregion

        #region IPropertyValue implementation

        public bool IsEqual(IPropertyValue propertyValue) =>
            propertyValue is PrimitiveList list && ValuesEqual(values, list.values);

        #endregion

        #region Public methods 

        /// <summary>
        /// Each pair of items is compared with PrimitiveValue.ValuesEqual, so byte arrays in the
        /// list compare by content. Lists of different length are unequal.
        /// </summary>
        public static bool ValuesEqual(IReadOnlyList<object> baseList, IReadOnlyList<object> newList) =>
            baseList.SequenceEqual(newList, new GenericEqualityComparer<object>(PrimitiveValue.ValuesEqual));

        #endregion

        #region Public properties

        public IReadOnlyList<object> Values => values;

        #endregion

        #region Private fields

        private readonly IReadOnlyList<object> values;

        #endregion
    }
}
