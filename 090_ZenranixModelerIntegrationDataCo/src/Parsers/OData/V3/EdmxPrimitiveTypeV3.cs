/*
 * Wraps a V3 EDM primitive type and maps its primitive kind onto the platform's primitive data
 * types, so property and parameter types can be converted.
 */
using Zenranix.Common;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Microsoft.Data.Edm;

namespace Zenranix.Modeler.Integration.DataContract.Parsers.OData.V3
{
    internal class EdmxPrimitiveTypeV3 : EdmxTypeV3, IEdmxPrimitiveType
    {
        [NotNull] private readonly IEdmPrimitiveType primitiveType;

        public EdmxPrimitiveTypeV3([NotNull] IEdmModel model, [NotNull] IEdmPrimitiveType primitiveType) : base(model, primitiveType)
        {
            this.primitiveType = primitiveType;
        }

        /// <summary>
        /// Each call builds a new type object, and several EDM kinds collapse onto one platform
        /// kind; for example, Int16 and Byte both become IntegerZenranixType.
        /// </summary>
        public IPrimitiveZenranixType ToZenranixType()
        {
            switch (primitiveType.PrimitiveKind)
            {
                case EdmPrimitiveTypeKind.Boolean:
                    return new BooleanZenranixType();
                case EdmPrimitiveTypeKind.Byte:
                case EdmPrimitiveTypeKind.Int16:
                case EdmPrimitiveTypeKind.Int32:
                case EdmPrimitiveTypeKind.SByte:
                    return new IntegerZenranixType();
                // All three date and time kinds, including Time, become a localizable DateTime.
                case EdmPrimitiveTypeKind.DateTime:
                case EdmPrimitiveTypeKind.DateTimeOffset:
                case EdmPrimitiveTypeKind.Time:
                    return new DateTimeZenranixType { SupportsLocalize = true };
                case EdmPrimitiveTypeKind.Decimal:
                case EdmPrimitiveTypeKind.Double:
                case EdmPrimitiveTypeKind.Single:
                    return new DecimalZenranixType();
                case EdmPrimitiveTypeKind.Int64:
                    return new LongZenranixType();
                // A Guid is kept as text; 36 is the length of its hyphenated form, which is 32 hex
                // digits in groups 8-4-4-4-12 plus four hyphens.
                case EdmPrimitiveTypeKind.Guid:
                    return new StringZenranixType(36);
                case EdmPrimitiveTypeKind.String:
                    return new StringZenranixType();
                case EdmPrimitiveTypeKind.Binary:
                    return new BinaryZenranixType();
                // Every kind not listed above, such as Stream or the spatial kinds, lands here.
                default:
                    return null;
            }
        }
    }
}
