/*
 * Converts PrimitiveType values to the modeler's DataType and to new attribute type objects, and
 * ranks primitive types by a fixed order. Both conversions fold several primitive types into one
 * target: Date, Time and DateTime all become date-time, and Float becomes decimal. The two
 * conversions differ for Long and for values they do not list.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.Integration
{
    public static class PrimitiveTypeUtil
    {
        /// <summary>
        /// Rank order for IsBiggerTypeThan: a type later in the list is bigger, so Unknown ranks
        /// lowest and AnyType highest.
        /// </summary>
        private static readonly List<PrimitiveType> orderedPrimitiveTypes = new List<PrimitiveType>()
            {
                PrimitiveType.Unknown,

                PrimitiveType.Boolean,
                PrimitiveType.Integer,
                PrimitiveType.Time,
                PrimitiveType.Date,
                PrimitiveType.DateTime,
                PrimitiveType.Long,
                PrimitiveType.Float,
                PrimitiveType.Decimal,
                PrimitiveType.String,
                PrimitiveType.Binary,
                PrimitiveType.AnyType
            };

        public static DataType ToDataType(this PrimitiveType primitiveType)
        {
            switch (primitiveType)
            {
                case PrimitiveType.Boolean:
                    return DataType.Boolean;

                case PrimitiveType.Date:
                case PrimitiveType.Time:
                case PrimitiveType.DateTime:
                    return DataType.DateTime;

                case PrimitiveType.Decimal:
                case PrimitiveType.Float:
                    return DataType.Decimal;

                case PrimitiveType.Integer:
                    return DataType.Integer;

                // Long has no DataType of its own here and maps to Integer, whereas
                // ToAttributeType keeps a long attribute type.
                case PrimitiveType.Long:
                    return DataType.Integer;

                case PrimitiveType.Binary:
                    return DataType.Binary;

                case PrimitiveType.String:
                // AnyType is treated as text.
                case PrimitiveType.AnyType:
                    return DataType.String;

                // Unknown and any value not listed map to DataType.Unknown.
                default:
                    return DataType.Unknown;
            }
        }

        public static IAttributeType ToAttributeType(this PrimitiveType primitiveType)
        {
            switch (primitiveType)
            {
                case PrimitiveType.Boolean:
                    return new BooleanAttributeType();

                case PrimitiveType.Date:
                case PrimitiveType.Time:
                case PrimitiveType.DateTime:
                    return new DateTimeAttributeType();

                case PrimitiveType.Decimal:
                case PrimitiveType.Float:
                    return new DecimalAttributeType();

                case PrimitiveType.Integer:
                    return new IntegerAttributeType();

                case PrimitiveType.Long:
                    return new LongAttributeType();

                case PrimitiveType.Binary:
                    return new BinaryAttributeType();

                case PrimitiveType.String:
                case PrimitiveType.AnyType:
                    return new StringAttributeType();

                // Unlike ToDataType, unlisted values, Unknown among them, produce a string
                // attribute.
                default:
                    return new StringAttributeType();
            }
        }


        public static bool IsBiggerTypeThan(this PrimitiveType left, PrimitiveType right)
        {
            // Compares list positions: Decimal at index 8 is bigger than Integer at index 2, and
            // equal types give false. A type absent from the list gets index -1 and ranks below
            // Unknown.
            return orderedPrimitiveTypes.IndexOf(left) > orderedPrimitiveTypes.IndexOf(right);
        }
    }
}
