/*
 * Extension helpers on DataType. One maps a data type's kind to the matching PrimitiveType; the
 * other checks one type against several accepted types at once.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Integration
{
    public static class DataTypeUtil
    {
        /// <summary>
        /// Maps an attribute's data type to its primitive type (this generation's DataTypeKind has
        /// no image, file document, any or typed list kinds).
        /// </summary>
        public static PrimitiveType ToPrimitiveType(this DataType dataType)
        {
            switch (dataType.Kind)
            {
                case DataTypeKind.Unknown:
                case DataTypeKind.Void:
                    return PrimitiveType.Unknown;
                case DataTypeKind.Boolean:
                    return PrimitiveType.Boolean;
                case DataTypeKind.Binary:
                    return PrimitiveType.Binary;
                case DataTypeKind.Decimal:
                    return PrimitiveType.Decimal;
                case DataTypeKind.Integer:
                    return PrimitiveType.Integer;
                case DataTypeKind.DateTime:
                    return PrimitiveType.DateTime;
                case DataTypeKind.String:
                    return PrimitiveType.String;

                // Any kind not listed above throws instead of falling back to
                // PrimitiveType.Unknown.
                default:
                    throw new ArgumentOutOfRangeException();
            }


        }

        /// <summary>
        /// True when the type fits at least one expected type, using the single-type check for
        /// each. An empty expected list gives false, because Any finds no match.
        /// </summary>
        public static bool CanBeUsedAs(this DataType dataType, IHasContext context, DataTypesList expectedTypes)
        {
            return expectedTypes.Any(d => dataType.CanBeUsedAs(context, d));
        }
    }
}
