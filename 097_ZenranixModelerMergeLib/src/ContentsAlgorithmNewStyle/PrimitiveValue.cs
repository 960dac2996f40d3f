/*
 * Property value that holds one primitive value, compared with extra care for byte arrays.
 */
using System;
using System.Linq;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle
{
    public sealed class PrimitiveValue : IPropertyValue
    {
        #region Constructors

        public PrimitiveValue(object value)
        {
            this.value = value;
        }

        #endregion

        #region IPropertyValue implementation

        public bool IsEqual(IPropertyValue propertyValue) =>
            propertyValue is PrimitiveValue primitive && ValuesEqual(value, primitive.value);

        #endregion

        #region Public methods 

        /// <summary>
        /// Arrays do not override Equals, so byte arrays would otherwise compare by reference. They
        /// are compared byte by byte instead, and the cast expects newValue to be a byte array too.
        /// Other values go through object.Equals, which treats two nulls as equal.
        /// </summary>
        public static bool ValuesEqual(object baseValue, object newValue)
        {
            if (baseValue is byte[] baseBytes)
            {
                return baseBytes.SequenceEqual((byte[])newValue);
            }
            
            return Equals(baseValue, newValue);
        }

        #endregion

        #region Public properties

        public object Value => value;

        #endregion

        #region Private fields

        private readonly object value;

        #endregion
    }
}
