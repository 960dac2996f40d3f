/*
 * Read-only view of one web service operation parameter that is described by an XML schema
 * element. Besides the element it holds a flag for header parameters and a link back to its
 * OperationInfo; most properties read straight through to the element.
 */
using System.Xml;
using Zenranix.Modeler.Integration.XmlSchemas;

namespace Zenranix.Modeler.Integration.WebServices.Call
{
    public class ComplexParameterInfo
    {
        private readonly Element element;
        private readonly bool isHeaderParameter;
        private readonly OperationInfo container;

        public ComplexParameterInfo(OperationInfo container, Element element, bool isHeaderParameter)
        {
            this.element = element;
            this.isHeaderParameter = isHeaderParameter;
            this.container = container;
        }

        public Element Element
        {
            get { return element; }
        }

        public XmlQualifiedName ParameterName
        {
            get { return element.QualifiedName; }
        }

        public XmlQualifiedName ParameterTypeName
        {
            get { return element.QualifiedTypeName; }
        }

        public bool IsPrimitive
        {
            get { return element.IsValueType; }
        }

        public XmlPrimitiveType PrimitiveType
        {
            // Elements that are not value types report Unknown, so callers can read this property
            // without checking IsPrimitive first.
            get { return IsPrimitive ? element.XmlPrimitiveType : XmlPrimitiveType.Unknown; }
        }

        public bool IsOptional
        {
            get { return element.IsOptional; }
        }

        public bool Nillable
        {
            get { return element.Nillable; }
        }

        public bool IsHeaderParameter
        {
            get { return isHeaderParameter; }
        }

        public OperationInfo OperationInfo
        {
            get { return container; }
        }
    }
}
