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
        /// List kinds map to their element's primitive. For example, IntegerList gives Integer.
        /// </summary>
        public static PrimitiveType ToPrimitiveType(this DataType dataType)
        {
            switch (dataType.Kind)
            {
                // These kinds have no primitive equivalent.
                case DataTypeKind.Unknown:
                case DataTypeKind.Void:
                case DataTypeKind.Image:
                case DataTypeKind.FileDocument:
                    return PrimitiveType.Unknown;
                case DataTypeKind.Any:
                    return PrimitiveType.AnyType;
                case DataTypeKind.Boolean:
                    return PrimitiveType.Boolean;
                case DataTypeKind.Binary:
                    return PrimitiveType.Binary;
                case DataTypeKind.Decimal:
                case DataTypeKind.DecimalList:
                    return PrimitiveType.Decimal;
                case DataTypeKind.Integer:
                case DataTypeKind.IntegerList:
                    return PrimitiveType.Integer;
                case DataTypeKind.DateTime:
                case DataTypeKind.DateTimeList:
                    return PrimitiveType.DateTime;
                case DataTypeKind.String:
                case DataTypeKind.StringList:
                    return PrimitiveType.String;

                // Any kind not listed here, such as object kinds, throws instead of mapping
                // silently.
                default:
                    throw new ArgumentOutOfRangeException();
            }


        }

        /// <summary>
        /// True when the type fits any one of the expected types. An empty list yields false.
        /// </summary>
        public static bool CanBeUsedAs(this DataType dataType, IHasContext context, DataTypesList expectedTypes)
        {
            return expectedTypes.Any(d => dataType.CanBeUsedAs(context, d));
        }
    }
}
