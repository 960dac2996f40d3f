/*
 * Maps a V4 EDM primitive type onto the platform's own primitive type model. ToZenranixType
 * switches on the primitive kind and groups several EDM kinds into one target type. Kinds with no
 * case yield null, so callers must handle an unmapped type.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Microsoft.OData.Edm;

namespace Zenranix.Modeler.Integration.DataContract.Parsers.OData.V4
{
    internal class EdmxPrimitiveTypeV4 : EdmxTypeV4, IEdmxPrimitiveType
    {
        [NotNull]
        private readonly IEdmPrimitiveType primitiveType;

        public EdmxPrimitiveTypeV4([NotNull] IEdmModel model, [NotNull] IEdmPrimitiveType primitiveType)
            : base(model, primitiveType)
        {
            this.primitiveType = primitiveType;
        }

        public IPrimitiveZenranixType ToZenranixType()
        {
            switch (primitiveType.PrimitiveKind)
            {
                case EdmPrimitiveTypeKind.Boolean:
                    return new BooleanZenranixType();
                // Every integer kind up to 32 bits maps to one integer type; Int64 is kept apart
                // as LongZenranixType.
                case EdmPrimitiveTypeKind.Int32:
                case EdmPrimitiveTypeKind.Int16:
                case EdmPrimitiveTypeKind.SByte:
                case EdmPrimitiveTypeKind.Byte:
                    return new IntegerZenranixType();
                // Date is marked non-localisable, while DateTimeOffset and TimeOfDay are
                // localisable.
                case EdmPrimitiveTypeKind.Date:
                    return new DateTimeZenranixType { SupportsLocalize = false };
                case EdmPrimitiveTypeKind.DateTimeOffset:
                case EdmPrimitiveTypeKind.TimeOfDay:
                    return new DateTimeZenranixType { SupportsLocalize = true };
                case EdmPrimitiveTypeKind.Decimal:
                case EdmPrimitiveTypeKind.Double:
                case EdmPrimitiveTypeKind.Single:
                    return new DecimalZenranixType();
                case EdmPrimitiveTypeKind.Int64:
                    return new LongZenranixType();
                // A GUID is carried as a string of length 36, the length of its hyphenated text
                // form.
                case EdmPrimitiveTypeKind.Guid:
                    return new StringZenranixType(36);
                case EdmPrimitiveTypeKind.String:
                    return new StringZenranixType();
                case EdmPrimitiveTypeKind.Binary:
                    return new BinaryZenranixType();
                // Unlisted kinds, for example Duration or the spatial kinds, return null.
                default:
                    return null;
            }
        }
    }
}
