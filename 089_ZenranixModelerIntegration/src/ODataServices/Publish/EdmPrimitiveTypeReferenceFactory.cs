/*
 * Converts a modeler DataType into an EDM primitive type reference by mapping its kind to an EDM
 * primitive kind and letting the core model build the reference, with canBeEmpty setting
 * nullability.
 */
using System;
using Zenranix.Modeler.Common;
using Microsoft.OData.Edm;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
    public class EdmPrimitiveTypeReferenceFactory
    {
        public static IEdmPrimitiveTypeReference Create(DataType type, bool canBeEmpty)
        {
            return EdmCoreModel.Instance.GetPrimitive(CreateEdmPrimitiveTypeKind(type), canBeEmpty);
        }

        private static EdmPrimitiveTypeKind CreateEdmPrimitiveTypeKind(DataType type)
        {
            switch (type.Kind)
            {
                case DataTypeKind.Boolean: return EdmPrimitiveTypeKind.Boolean;
                case DataTypeKind.Binary: return EdmPrimitiveTypeKind.Binary;
                case DataTypeKind.Decimal: return EdmPrimitiveTypeKind.Decimal;
                // Enumerations have no separate EDM kind here and are exposed as plain strings.
                case DataTypeKind.String: case DataTypeKind.Enumeration: return EdmPrimitiveTypeKind.String;
                // Dates map to DateTimeOffset, and integers map to the 64-bit Int64 kind.
                case DataTypeKind.DateTime: return EdmPrimitiveTypeKind.DateTimeOffset;
                case DataTypeKind.Integer: return EdmPrimitiveTypeKind.Int64;
                // Any other kind throws, naming the type in the message.
                default: throw new Exception($"Type {type} is not supported");
            }
        }
    }
}
