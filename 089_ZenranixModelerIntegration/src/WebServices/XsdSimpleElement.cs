/*
 * Writes one XSD element declaration for a simple value, choosing its form from the data type.
 * Enumeration is tested first, so an enumeration never takes the string path. Strings with a
 * nonzero length get an inline maxLength restriction, and every other case, including strings of
 * length 0, gets a type attribute from ConvertToXSDType. In every form isOptional adds
 * minOccurs="0"; otherwise the default of one occurrence applies.
 */
using System;
using System.Xml;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;

namespace Zenranix.Modeler.Integration.WebServices
{
	public class XsdSimpleElement
	{
		/// <summary>
		/// length is read only for string kinds; the default 0 means no length limit.
		/// </summary>
		public void BuildXsd(XmlNode parentElement, string elementName, bool isOptional, DataType dataType, int length = 0)
		{
			if(dataType.IsEnumeration)
			{
				BuildEnum(parentElement, elementName, dataType, isOptional);
				return;
			}
			if (dataType.Kind == DataTypeKind.String)
			{
				BuildString(parentElement, elementName, dataType, isOptional, length);
				return;
			}
			BuildOtherDataType(parentElement, elementName, dataType, isOptional);
		}

		private void BuildEnum(XmlNode parentElement, string elementName, DataType dataType, bool isOptional)
		{
			XmlElement element = XmlElementUtil.Create(parentElement, "xsd:element");
			XmlElementUtil.Attribute(element, "name", elementName);
			if (isOptional)
			{
				XmlElementUtil.Attribute(element, "minOccurs", "0");
			}
			XmlElement simpleType = XmlElementUtil.Create(element, "xsd:simpleType");
			XmlElement restriction = XmlElementUtil.Create(simpleType, "xsd:restriction");
			XmlElementUtil.Attribute(restriction, "base", "xsd:string");

			// Each value becomes one xsd:enumeration whose text comes from ToString(); an
			// enumeration without values yields a restriction listing none.
			foreach (EnumerationValue value in dataType.Enumeration.Values)
			{
				XmlElement enumeration = XmlElementUtil.Create(restriction,"xsd:enumeration");
				XmlElementUtil.Attribute(enumeration, "value", value.ToString());
			}
		}

		private void BuildString(XmlNode parentElement, string elementName, DataType dataType, bool isOptional, int length)
		{
			// Zero length means unbounded text, so a plain element typed xsd:string is written
			// instead of a restriction.
			if (length == 0)
			{
				BuildOtherDataType(parentElement, elementName, dataType, isOptional);
				return;
			}

			string convertType = ConvertToXSDType(dataType);

			XmlElement element = XmlElementUtil.Create(parentElement, "xsd:element");
			XmlElementUtil.Attribute(element, "name", elementName);

			if (isOptional)
			{
				XmlElementUtil.Attribute(element, "minOccurs", "0");
			}

			XmlElement simpleType = XmlElementUtil.Create(element, "xsd:simpleType");
			XmlElement restriction = XmlElementUtil.Create(simpleType, "xsd:restriction");
			restriction.SetAttribute("base", convertType);

			// For a length of 200 this writes <xsd:maxLength value="200"/> under a restriction
			// whose base is xsd:string.
			XmlElement maxLength = XmlElementUtil.Create(restriction, "xsd:maxLength");
			maxLength.SetAttribute("value", length.ToString());
		}

		private void BuildOtherDataType(XmlNode parentElement, string elementName, DataType dataType, bool isOptional)
		{
			XmlElement element = XmlElementUtil.Create(parentElement, "xsd:element");
			string convertedType = ConvertToXSDType(dataType);
			XmlElementUtil.Attribute(element, "name", elementName);
			if (isOptional)
			{
				XmlElementUtil.Attribute(element, "minOccurs", "0");
			}
			XmlElementUtil.Attribute(element, "type", convertedType);
		}

		/**
		 * Converts a Zenranix Domainmodel type to an XSD type
		 */

		private string ConvertToXSDType(DataType type)
		{
			switch (type.Kind)
			{
				case DataTypeKind.String:
					return "xsd:string";
				// Integers map to xsd:long, the 64-bit signed range.
				case DataTypeKind.Integer:
					return "xsd:long";
				case DataTypeKind.Decimal:
					// Decimal maps to xsd:decimal, so exact decimal precision is part of the
					// schema.
					return "xsd:decimal";
				case DataTypeKind.DateTime:
					return "xsd:dateTime";
				case DataTypeKind.Binary:
					return "xsd:base64Binary";
				case DataTypeKind.Boolean:
					return "xsd:boolean";
				// Kinds without a case use the data type's ToParameterName result as the type
				// name.
				default:
					return type.ToParameterName();
			}
		}
	}
}
