using System.Xml;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Complex parameter information.
    /// </summary>
    public interface IComplexParameterInfo
    {
        /// <summary>
        /// The wsdl element defining the parameter.
        /// </summary>
        IElement Element { get; }

        /// <summary>
        /// Wsdl qualified name.
        /// </summary>
        XmlQualifiedName ParameterName { get; }

        /// <summary>
        /// Wsdl qualified type name.
        /// </summary>
        XmlQualifiedName ParameterTypeName { get; }

        /// <summary>
        /// Indicates whether the parameter value should be represented by a simple xml elment.
        /// </summary>
        bool IsPrimitive { get; }

        /// <summary>
        /// The xml primitive type, if <see cref="IsPrimitive"/> is false the value is Unknown.
        /// </summary>
        XmlPrimitiveType PrimitiveType { get; }

        /// <summary>
        /// Indicates whether the parameter is optional in the message
        /// </summary>
        bool IsOptional { get; }

        /// <summary>
        /// Indicates whether the element is nillable (null is considered valid value)
        /// </summary>
        bool Nillable { get; }
        
        /// <summary>
        /// Indicates whether the param is part of the soap header.
        /// </summary>
        bool IsHeaderParameter { get; }
        
        /// <summary>
        /// The operation that owns this parameter.
        /// </summary>
        IOperationInfo OperationInfo { get; }
    }
}
