/*
 * Picks, from an EDM primitive kind, a factory that builds the matching attribute type for a given
 * attribute. The factory is returned instead of a type object so the caller can pass the attribute
 * it has just created. Kinds not listed give null, which callers must check before invoking.
 */
using System;
using Microsoft.Data.Edm;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration
{
    public static class EdmPrimitiveTypeKindExtensions
    {
        public static Func<IAttr, IAttributeType> ToAttributeType(this EdmPrimitiveTypeKind kind)
        {
            switch (kind)
            {
                case EdmPrimitiveTypeKind.Binary:
                    return c => new BinaryAttributeType(c);

                case EdmPrimitiveTypeKind.Boolean:
                    return c => new BooleanAttributeType(c);

                // Integer kinds up to 32 bits share IntegerAttributeType. Int64 is mapped
                // separately to LongAttributeType.
                case EdmPrimitiveTypeKind.Byte:
                case EdmPrimitiveTypeKind.SByte:
                case EdmPrimitiveTypeKind.Int16:
                case EdmPrimitiveTypeKind.Int32:
                    return c => new IntegerAttributeType(c);

                case EdmPrimitiveTypeKind.DateTime:
                case EdmPrimitiveTypeKind.DateTimeOffset:
                // Time is imported as a date-time attribute as well.
                case EdmPrimitiveTypeKind.Time:
                    return c => new DateTimeAttributeType(c);

                // Floating-point kinds are mapped to decimal as well as Decimal itself.
                case EdmPrimitiveTypeKind.Decimal:
                case EdmPrimitiveTypeKind.Double:
                case EdmPrimitiveTypeKind.Single:
                    return c => new DecimalAttributeType(c);

                case EdmPrimitiveTypeKind.Int64:
                    return c => new LongAttributeType(c);

                case EdmPrimitiveTypeKind.Guid:
                    // 36 is the length of a GUID in its hyphenated text form (8-4-4-4-12 hex
                    // digits plus four hyphens).
                    return c => new StringAttributeType(c) { Length = 36 };

                case EdmPrimitiveTypeKind.String:
                    return c => new StringAttributeType(c);

                // Any other kind yields no factory, and callers must treat null as unsupported.
                default:
                    return null;
            }
        }
    }
}
