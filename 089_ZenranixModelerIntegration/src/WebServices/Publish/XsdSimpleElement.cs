/*
 * Writes one xsd:element for a primitive value in one of three shapes: an anonymous string
 * restriction listing enumeration values, a string restriction with maxLength when a length is
 * given, or a plain element with a type attribute. Each shape sets minOccurs 0 only when the value
 * is optional.
 */
using System;
using System.Xml;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Integration.WebServices.Publish
{
    public class XsdSimpleElement
    {
        public void BuildXsd(XmlNode parentElement, string elementName, bool isOptional, DataType dataType, int length = 0)
        {
            // Enumerations are checked before the kind, so they always get the value list; a
            // string whose length is 0, the default, falls through to the plain shape.
            if (dataType.IsEnumeration)
                BuildEnum(parentElement, elementName, dataType, isOptional);
            else if (dataType.Kind == DataTypeKind.String)
                BuildString(parentElement, elementName, dataType, isOptional, length);
            else
                BuildOtherDataType(parentElement, elementName, dataType, isOptional);
        }

        private void BuildEnum(XmlNode parentElement, string elementName, DataType dataType, bool isOptional)
        {
            XmlElement element = parentElement.Create("xsd:element");
            element.Attribute("name", elementName);

            if (isOptional)
                element.Attribute("minOccurs", "0");

            XmlElement simpleType = element.Create("xsd:simpleType");
            XmlElement restriction = simpleType.Create("xsd:restriction");
            restriction.Attribute("base", "xsd:string");

            // Each enumeration value becomes an xsd:enumeration facet using its ToString text.
            foreach (var enumerationValue in dataType.Enumeration.Values)
            {
                var validationElement = restriction.Create("xsd:enumeration");
                validationElement.Attribute("value", enumerationValue.ToString());
            }
        }

        private void BuildString(XmlNode parentElement, string elementName, DataType dataType, bool isOptional, int length)
        {
            // Length 0 means unrestricted; parameters and return values in WsdlBuilder never pass
            // a length and so end up here.
            if (length == 0)
            {
                BuildOtherDataType(parentElement, elementName, dataType, isOptional);
                return;
            }

            string xsdType = ConvertToXSDType(dataType);
            XmlElement simpleElement = parentElement.Create("xsd:element");

            simpleElement.Attribute("name", elementName);

            if (isOptional)
                simpleElement.Attribute("minOccurs", "0");

            XmlElement simpleType = simpleElement.Create("xsd:simpleType");
            XmlElement restriction = simpleType.Create("xsd:restriction");
            // The base is xsd:string here, since only String kinds reach this method; a length of
            // 200 gives a restriction with a maxLength value of 200.
            restriction.SetAttribute("base", xsdType);

            XmlElement maxLength = restriction.Create("xsd:maxLength");
            maxLength.SetAttribute("value", length.ToString());
        }

        private void BuildOtherDataType(XmlNode parentElement, string elementName, DataType dataType, bool isOptional)
        {
            XmlElement element = parentElement.Create("xsd:element");
            string xsdType = ConvertToXSDType(dataType);

            element.Attribute("name", elementName);

            if (isOptional)
                element.Attribute("minOccurs", "0");
            element.Attribute("type", xsdType);
        }

        /// <summary>
        /// Maps model kinds to built-in XSD types, with Integer mapped to xsd:long; any other kind
        /// falls back to the type's ToParameterName text.
        /// </summary>
        private string ConvertToXSDType(DataType type)
        {
            switch (type.Kind)
            {
                case DataTypeKind.String:
                    return "xsd:string";
                case DataTypeKind.Integer:
                    return "xsd:long";
                case DataTypeKind.Decimal:
                    return "xsd:decimal";
                case DataTypeKind.DateTime:
                    return "xsd:dateTime";
                case DataTypeKind.Binary:
                    return "xsd:base64Binary";
                case DataTypeKind.Boolean:
                    return "xsd:boolean";
                default:
                    return type.ToParameterName();
            }
        }
    }
}
