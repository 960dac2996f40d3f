/*
 * Property value that holds an ordered list of object ids. It equals another value only when that
 * value is also an ObjectList with the same ids in the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle
{
    public sealed class ObjectList : IPropertyValue
    {
        #region Constructors

        public ObjectList(IReadOnlyList<Guid> ids)
        {
            this.ids = ids;
        }

        #endregion

        #region IPropertyValue implementation

        /// <summary>
        /// Order matters here, so [A, B] and [B, A] are not equal.
        /// </summary>
        public bool IsEqual(IPropertyValue propertyValue) =>
            propertyValue is ObjectList pointerList && ids.SequenceEqual(pointerList.ids);

        #endregion

        #region Public properties

        public IReadOnlyList<Guid> IDs => ids;

        #endregion

        #region Private fields

        private readonly IReadOnlyList<Guid> ids;

        #endregion
    }
}
