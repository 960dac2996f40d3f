/*
 * Property value that holds a single object id. It equals only another ObjectValue with the same
 * id, never a PrimitiveValue that holds that Guid.
 */
using System;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle
{
    public sealed class ObjectValue : IPropertyValue
    {
        #region Constructors

        public ObjectValue(Guid id)
        {
            this.id = id;
        }

        #endregion

        #region IPropertyValue implementation

        public bool IsEqual(IPropertyValue propertyValue) => propertyValue is ObjectValue pointer && id == pointer.id;

        #endregion

        #region Public properties

        public Guid ID => id;

        #endregion

        #region Private fields

        private readonly Guid id;

        #endregion
    }
}
