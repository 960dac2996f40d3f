using System.Text;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.ModelSDK.Structures;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Contains all information of a method parameter, which gets mapped to a WSDL element.
    /// </summary>
    public class ParameterInfo : IParameterInfo
    {
        /// <summary>
        /// The element drives every property below; a null element would make most getters throw.
        /// </summary>
        public ParameterInfo(IOperationInfo container, IXmlElement element, bool isHeaderParameter)
        {
            OperationInfo = container;
            Element = element;
            IsHeaderParameter = isHeaderParameter;
        }

        public IOperationInfo OperationInfo { get; private set; }

        /// <summary>
        /// Returns the Element that represents the method parameter.
        /// </summary>
        public IXmlElement Element { get; private set; }

        /// <summary>
        /// Return whether this parameter is an element in a SOAP header.
        /// By default, all parameters are encoded in the body.
        /// </summary>
        public bool IsHeaderParameter { get; private set; }

        /// <summary>
        /// Returns the schema qualified name of the message part element that represents this parameter.
        /// </summary>
        public string ParameterName
        {
            // Qualified name of the element, so two parameters with the same local name in
            // different namespaces stay distinct.
            get { return Element.QualifiedName; }
        }

        /// <summary>
        /// Returns the path of the element that represents the method parameter.
        /// </summary>
        public IElementPath Path
        {
            get { return Element.Path; }
        }

        /// <summary>
        /// Returns whether this parameter is a primitive type, i.e. one of 'boolean', 'byte', 'unsignedByte', 'short', 'unsignedShort', 'int',
        /// 'unsignedInt', 'long', 'unsignedLong', 'decimal', 'float', 'double', 'string', 'dateTime', 'base64Binary'.
        /// See <see cref="PrimitiveType"/>.
        /// </summary>
        public bool IsPrimitive
        {
            get { return Element.IsValueType; }
        }

        /// <summary>
        /// Returns the primitive type for the underlying element.
        /// Returns <see cref="PrimitiveType.Unknown"/> when <see cref="IsPrimitive"/> returns false.
        /// </summary>
        public PrimitiveType PrimitiveType
        {
            get
            {
                // Guarded by IsPrimitive so a non-value element never reports a primitive type of
                // its own.
                return IsPrimitive ? Element.PrimitiveType : PrimitiveType.Unknown;
            }
        }

        /// <summary>
        /// Returns whether this parameter is optional.
        /// </summary>
        public bool IsOptional
        {
            get { return Element.IsOptional; }
        }

        public bool Nillable
        {
            get { return Element.Nillable; }
        }

        /// <summary>
        /// Returns whether this parameter is an XML attribute or an XML element.
        /// </summary>
        public bool IsXmlAttribute
        {
            get { return Element.IsXmlAttribute; }
        }

        /// <summary>
        /// Returns the maximum length of string parameters to SOAP calls.
        /// </summary>
        public int MaxLength
        {
            get { return Element.MaxLength; }
        }

        /// <summary>
        /// Returns the maximum number of digits in the decimal part of the fractional number.
        /// </summary>
        public int FractionDigits
        {
            get { return Element.FractionDigits; }
        }

        /// <summary>
        /// Returns the maximum number of digits in a number.
        /// </summary>
        public int TotalDigits
        {
            get { return Element.TotalDigits; }
        }

        [UsedImplicitly]
        public string DebuggerDisplay
        {
            get
            {
                var sb = new StringBuilder();
                // Needs OperationInfo and Element to be set; used for debugger display only.
                sb.AppendFormat("Parameter Operation={0}", OperationInfo.Name);
                if (IsHeaderParameter)
                    sb.Append(" (header)");
                sb.AppendFormat(" Element={0}", Element.DebuggerDisplay);
                return sb.ToString();
            }
        }
    }
}
