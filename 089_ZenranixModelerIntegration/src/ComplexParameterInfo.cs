/*
 * Wraps one element that describes an operation parameter. Name, type name, optionality,
 * nillability and primitive type are read straight from that element on each access. The header
 * flag and the owning operation come from the constructor.
 */
using System.Xml;

namespace Zenranix.Modeler.Integration
{
    public class ComplexParameterInfo : IComplexParameterInfo
    {
        private readonly IElement element;
        private readonly bool isHeaderParameter;
        private readonly IOperationInfo container;

        /// <summary>
        /// Arguments are stored as given, with no checks. Every property except IsHeaderParameter
        /// and OperationInfo dereferences element, so a null element only fails at the first such
        /// read.
        /// </summary>
        public ComplexParameterInfo(IOperationInfo container, IElement element, bool isHeaderParameter)
        {
            this.element = element;
            this.isHeaderParameter = isHeaderParameter;
            this.container = container;
        }

        public IElement Element
        {
            get
            {
                return element;
            }
        }

        public XmlQualifiedName ParameterName
        {
            get
            {
                return element.QualifiedName;
            }
        }

        public XmlQualifiedName ParameterTypeName
        {
            get
            {
                return element.QualifiedTypeName;
            }
        }

        public bool IsPrimitive
        {
            get
            {
                return element.IsValueType;
            }
        }

        public XmlPrimitiveType PrimitiveType
        {
            get
            {
                // Non-primitive elements report Unknown rather than the element's own
                // XmlPrimitiveType value, so callers can test PrimitiveType alone.
                if (!IsPrimitive)
                {
                    return XmlPrimitiveType.Unknown;
                }

                return element.XmlPrimitiveType;
            }
        }

        public bool IsOptional
        {
            get
            {
                return element.IsOptional;
            }
        }

        public bool Nillable
        {
            get
            {
                return element.Nillable;
            }
        }

        public bool IsHeaderParameter
        {
            get
            {
                return isHeaderParameter;
            }
        }

        public IOperationInfo OperationInfo
        {
            get
            {
                return container;
            }
        }
    }
}
