/*
 * Writes the XSD element for a single non-complex value. Enumerations become a string restriction
 * that lists each value name, strings with a known length become a string restriction with
 * maxLength, and every other type becomes an element with a type attribute. BuildXsd chooses the
 * case, and each case adds minOccurs 0 when the value is optional and nillable true when it is
 * nillable.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
namespace Zenranix.Modeler.Integration
{
	public class XsdSimpleElement
	{
		/// <summary>
		/// Enumeration is tested first, so an enumeration never takes the string path; the default
		/// length of 0 means no maximum.
		/// </summary>
		public void BuildXsd(IHasContext context, XmlNode parentElement, string elementName, bool isOptional, bool isNillable, DataType dataType, int length = 0)
		{
			if (dataType.IsEnumeration)
			{
				BuildEnum(context, parentElement, elementName, dataType, isOptional, isNillable);
				return;
			}
			if (dataType.Kind == DataTypeKind.String)
			{
				BuildString(parentElement, elementName, dataType, isOptional, isNillable, length);
				return;
			}
			BuildOtherDataType(parentElement, elementName, dataType, isOptional, isNillable);
		}

		private void BuildEnum(IHasContext context, XmlNode parentElement, string elementName, DataType dataType, bool isOptional, bool isNillable)
		{
			System.Xml.XmlElement element = parentElement.Create(WsdlNamespaces.Xsd, "element")
				.Attribute("name", elementName);
			if (isOptional)
			{
				element.Attribute("minOccurs", "0");
			}
			if (isNillable)
			{
				element.Attribute("nillable", "true");
			}
			XmlNode simpleTypeEnum = element.Create(WsdlNamespaces.Xsd, "simpleType");
			XmlNode restriction = simpleTypeEnum.Create(WsdlNamespaces.Xsd, "restriction")
				.Attribute("base", WsdlNamespaces.Xsd.Prefix + ":string");
			// The enumeration is resolved through the given context, and each value's Name becomes
			// one xsd:enumeration facet, in listed order.
			IEnumeration enumeration = dataType.EnumerationId.Resolve(context);
			IReadOnlyList<IEnumerationValue> values = enumeration.Values.ToList();
			foreach (var value in values)
			{
				restriction.Create(WsdlNamespaces.Xsd, "enumeration").Attribute("value", value.Name);
			}
		}

		private void BuildString(XmlNode parentElement, string elementName, DataType dataType, bool isOptional, bool isNillable, int length)
		{
			// With no limit the string is written as a plain element typed xsd:string.
			if (length == 0)
			{
				BuildOtherDataType(parentElement, elementName, dataType, isOptional, isNillable);
				return;
			}
			System.Xml.XmlElement element = parentElement.Create(WsdlNamespaces.Xsd, "element")
				.Attribute("name", elementName);
			if (isOptional)
			{
				element.Attribute("minOccurs", "0");
			}
			if (isNillable)
			{
				element.Attribute("nillable", "true");
			}
			// For example, length 200 gives an anonymous simpleType that restricts xsd:string with
			// maxLength value 200.
			string xsdType = ConvertToXSDType(dataType);
			XmlNode simpleTypeString = element.Create(WsdlNamespaces.Xsd, "simpleType");
			System.Xml.XmlElement restriction = simpleTypeString.Create(WsdlNamespaces.Xsd, "restriction");
			restriction.SetAttribute("base", xsdType);
			System.Xml.XmlElement lengthElement = restriction.Create(WsdlNamespaces.Xsd, "maxLength");
			lengthElement.SetAttribute("value", length.ToString());
		}

		private void BuildOtherDataType(XmlNode parentElement, string elementName, DataType dataType, bool isOptional, bool isNillable)
		{
			System.Xml.XmlElement element = parentElement.Create(WsdlNamespaces.Xsd, "element")
				.Attribute("name", elementName);
			if (isOptional)
			{
				element.Attribute("minOccurs", "0");
			}
			if (isNillable)
			{
				element.Attribute("nillable", "true");
			}
			string xsdType = ConvertToXSDType(dataType);
			element.Attribute("type", xsdType);
		}

		/// <summary>
		/// Convert a DataType to an XSD Type.
		/// </summary>
		/// <param name="type">The DataType.</param>
		/// <returns>The equivalent XSD data type.</returns>
		private string ConvertToXSDType(DataType type)
		{
			// Integer maps to xsd:long; any kind not listed falls back to the type's
			// ToParameterName text, which is written without the xsd prefix.
			switch (type.Kind)
			{
				case DataTypeKind.String:
					return WsdlNamespaces.Xsd.Prefix + ":string";
				case DataTypeKind.Integer:
					return WsdlNamespaces.Xsd.Prefix + ":long";
				case DataTypeKind.Decimal:
					return WsdlNamespaces.Xsd.Prefix + ":decimal";
				case DataTypeKind.DateTime:
					return WsdlNamespaces.Xsd.Prefix + ":dateTime";
				case DataTypeKind.Binary:
					return WsdlNamespaces.Xsd.Prefix + ":base64Binary";
				case DataTypeKind.Boolean:
					return WsdlNamespaces.Xsd.Prefix + ":boolean";
			}
			return type.ToParameterName();
		}
	}
}
