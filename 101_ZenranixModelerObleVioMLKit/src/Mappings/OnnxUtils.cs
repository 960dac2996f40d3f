/*
 * Extension methods that convert between .NET element types, tensor types, the modeler's data
 * types and attribute type kinds. Element types map to tensor types and to data types, and tensor
 * types map to data types and to attribute type kinds. Each conversion is its own switch or chain
 * of type checks. Unknown input is handled differently: the data type and attribute kind
 * conversions throw an ArgumentException, while ToTensorType falls back to the string tensor.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;

namespace Zenranix.Modeler.ObleVio.MLKit.Mappings
{
    public static class OnnxUtils
    {
        /// <summary>
        /// Byte maps to Integer here, and to the 8-bit integer tensor in ToTensorType below.
        /// </summary>
        public static DataType ToDataType(this Type nodeElementType)
        {
            // Only the signed integer types plus byte count as Integer. uint and ulong are
            // accepted by ToTensorType, but they fall through to the exception here.
            if (nodeElementType == typeof(byte)
                || nodeElementType == typeof(sbyte)
                || nodeElementType == typeof(short)
                || nodeElementType == typeof(int)
                || nodeElementType == typeof(long))
            {
                return DataType.Integer;
            }

            if (nodeElementType == typeof(float)
                || nodeElementType == typeof(double))
            {
                return DataType.Decimal;
            }

            if (nodeElementType == typeof(string))
            {
                return DataType.String;
            }

            if (nodeElementType == typeof(bool))
            {
                return DataType.Boolean;
            }

            throw new ArgumentException($"Unsupported NodeElementType: {nodeElementType}");
        }

        /// <summary>
        /// Both float widths become Decimal, so the data type does not keep the tensor's precision.
        /// </summary>
        public static DataType ToDataType(this TensorType tensorType)
        {
            switch (tensorType)
            {
                case TensorType.Integer8Tensor:
                case TensorType.Integer16Tensor:
                case TensorType.Integer32Tensor:
                case TensorType.Integer64Tensor:
                    return DataType.Integer;
                case TensorType.Float32Tensor:
                case TensorType.Float64Tensor:
                    return DataType.Decimal;
                case TensorType.BooleanTensor:
                    return DataType.Boolean;
                case TensorType.StringTensor:
                    return DataType.String;
                default:
                    throw new ArgumentException($"Unsupported tensorType: {tensorType}");
            }
        }

        /// <summary>
        /// Unlike ToDataType, this keeps a split by width: 64-bit integer tensors get the Long
        /// kind, while 8, 16 and 32-bit tensors get Integer. Unknown tensor types throw.
        /// </summary>
        public static AttributeTypeKind ToAttributeTypeKind(this TensorType tensorType)
        {
            switch (tensorType)
            {
                case TensorType.Integer8Tensor:
                case TensorType.Integer16Tensor:
                case TensorType.Integer32Tensor:
                    return AttributeTypeKind.Integer;
                case TensorType.Integer64Tensor:
                    return AttributeTypeKind.Long;
                case TensorType.Float32Tensor:
                case TensorType.Float64Tensor:
                    return AttributeTypeKind.Decimal;
                case TensorType.BooleanTensor:
                    return AttributeTypeKind.Boolean;
                case TensorType.StringTensor:
                    return AttributeTypeKind.String;
                default:
                    throw new ArgumentException($"Unsupported tensorType: {tensorType}");
            }
        }

        /// <summary>
        /// Unsigned byte, int and long share the signed tensor types of the same width.
        /// </summary>
        public static TensorType ToTensorType(this Type nodeElementType)
        {
            // ushort is not listed, so it falls through to the string tensor default, as char and
            // every other unmatched type do.
            if (nodeElementType == typeof(sbyte) || nodeElementType == typeof(byte))
            {
                return TensorType.Integer8Tensor;
            }

            if (nodeElementType == typeof(short))
            {
                return TensorType.Integer16Tensor;
            }

            if (nodeElementType == typeof(int) || nodeElementType == typeof(uint))
            {
                return TensorType.Integer32Tensor;
            }

            if (nodeElementType == typeof(long) || nodeElementType == typeof(ulong))
            {
                return TensorType.Integer64Tensor;
            }

            if (nodeElementType == typeof(float))
            {
                return TensorType.Float32Tensor;
            }

            if (nodeElementType == typeof(double))
            {
                return TensorType.Float64Tensor;
            }

            if (nodeElementType == typeof(string))
            {
                return TensorType.StringTensor;
            }

            if (nodeElementType == typeof(bool))
            {
                return TensorType.BooleanTensor;
            }

            // Unmatched types fall back to the string tensor instead of throwing, whereas
            // ToDataType throws for the same input.
            return TensorType.StringTensor;
        }
    }
}
