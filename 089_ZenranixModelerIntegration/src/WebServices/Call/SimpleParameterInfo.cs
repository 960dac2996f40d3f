/*
 * Read-only view of one parameter element of an operation. It passes the path, primitive type,
 * optional flag and nillable flag through from the wrapped Element and adds whether the parameter
 * travels in a SOAP header.
 */
using Zenranix.Modeler.Integration.ExternalElements;
using Zenranix.Modeler.Integration.XmlSchemas;

namespace Zenranix.Modeler.Integration.WebServices.Call
{
    public class SimpleParameterInfo
    {
        private readonly Element element;
        private readonly bool isHeaderParameter;
        private readonly OperationInfo container;

        public SimpleParameterInfo(OperationInfo container, Element element, bool isHeaderParameter)
        {
            this.element = element;
            this.isHeaderParameter = isHeaderParameter;
            this.container = container;
        }

        /// <summary>
        /// These properties read the element at each access instead of copying its values in the
        /// constructor.
        /// </summary>
        public ElementPath Path
        {
            get { return element.Path; }
        }

        public XmlPrimitiveType Type
        {
            get { return element.XmlPrimitiveType; }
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
    }
}
