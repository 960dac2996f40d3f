/*
 * Read-only description of one operation parameter. It gives the owning operation, primitive type,
 * name, nillable and optional flags, whether it is an XML attribute, length and digit limits,
 * element and path, and whether it belongs to the header.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    public interface IParameterInfo
    {
        IOperationInfo OperationInfo { get; }
        PrimitiveType PrimitiveType { get; }
        string ParameterName { get; }
        bool Nillable { get; }
        bool IsOptional { get; }
        bool IsXmlAttribute { get; }
        int MaxLength { get; }
        int FractionDigits { get; }
        int TotalDigits { get; }
        bool IsPrimitive { get; }
        IXmlElement Element { get; }
        IElementPath Path { get; }
        bool IsHeaderParameter { get; }
    }
}
