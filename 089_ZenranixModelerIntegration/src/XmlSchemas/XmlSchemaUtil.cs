/*
 * Extension and helper methods that read System.Xml.Schema objects for the integration model.
 * Qualified names are split from prefixed strings, and whole schemas are serialised to text.
 * SOAP-encoded array types are traced to their item type by resolving a prefix up the schema
 * object tree and then searching each schema's type table. Attribute lists are flattened across
 * attribute group references. The remaining switches translate library enums and XSD built-in
 * names into the model's own enums, and from there into DataType.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Integration.XmlSchemas
{
    public static class XmlSchemaUtil
    {
		/// <summary>
		/// Splits at the last colon without resolving the prefix. "tns:Item" gives the name Item
		/// with "tns" in the namespace slot, and "Item" gives an empty namespace. A null string
		/// throws.
		/// </summary>
		public static XmlQualifiedName CreateXmlQualifiedName(this string qname)
		{
			if (qname == null)
				throw new ArgumentNullException("qname");

			int index = qname.LastIndexOf(':');

			if (index == -1)
				return new XmlQualifiedName(qname);

			return new XmlQualifiedName(qname.Substring(index + 1), qname.Substring(0, index));
		}

		/// <summary>
		/// Writes the schema into an in-memory builder through a writer created with UTF-8, and
		/// returns the serialised text.
		/// </summary>
		public static string GetContents(this XmlSchema schema)
        {
            StringBuilder sb = new StringBuilder();
            StringWriterWithEncoding sw = new StringWriterWithEncoding(sb, Encoding.UTF8);
            schema.Write(sw);
            return sb.ToString();
        }

		/// <summary>
		/// Returns the item type of a SOAP-encoded array, or null as soon as any step of the
		/// pattern fails. The type must be complex and must derive from soapenc Array by a
		/// complexContent restriction. That restriction must restrict soapenc arrayType with a wsdl
		/// arrayType value ending in "[]". Only the first such value is used.
		/// </summary>
		public static XmlSchemaType FindSoapArrayItemType(IEnumerable<XmlSchema> schemas, XmlSchemaType schemaType)
		{
			if (!(schemaType is XmlSchemaComplexType))
				return null;

			XmlSchemaComplexType schemaComplexType = (XmlSchemaComplexType)schemaType;
			if (!(schemaComplexType.BaseXmlSchemaType is XmlSchemaComplexType))
				return null;

			XmlSchemaComplexType baseComplexType = (XmlSchemaComplexType)schemaComplexType.BaseXmlSchemaType;
			// Names are compared as "namespace:local" strings, the form XmlQualifiedName.ToString
			// gives for a name that has a namespace.
			if (baseComplexType.QualifiedName.ToString() != "http://schemas.xmlsoap.org/soap/encoding/:Array")
				return null;

			if (schemaComplexType.ContentModel == null || !(schemaComplexType.ContentModel.Content is XmlSchemaComplexContentRestriction))
				return null;

			// Collect the arrayType attribute. Or the Url prefix in the attribute value
			XmlSchemaComplexContentRestriction complexContentRestriction = (XmlSchemaComplexContentRestriction)schemaComplexType.ContentModel.Content;
			foreach (XmlSchemaObject attributeObj in complexContentRestriction.Attributes)
			{
				if (!(attributeObj is XmlSchemaAttribute))
					continue;

				XmlSchemaAttribute attribute = (XmlSchemaAttribute)attributeObj;
				if (attribute.QualifiedName.ToString() != "http://schemas.xmlsoap.org/soap/encoding/:arrayType")
					continue;

				foreach (XmlAttribute attr in attribute.UnhandledAttributes)
				{
					// The wsdl:arrayType value is outside the schema vocabulary, so it sits among
					// the attribute's unhandled attributes.
					if (attr.NamespaceURI + ":" + attr.LocalName != "http://schemas.xmlsoap.org/wsdl/:arrayType")
						continue;

					// Only a trailing "[]" is accepted, so a value such as "tns:Item[5]" or
					// "tns:Item[,]" is skipped. "tns:Item[]" becomes "tns:Item", which gives the
					// name Item with the prefix tns.
					if (!attr.Value.EndsWith("[]"))
						continue;

					string arrayTypeQName = attr.Value.Substring(0, attr.Value.Length - 2);

					// Remove the [] at the end, and make fully qualified name from it
					XmlQualifiedName arrayTypeXmlQualifiedName = arrayTypeQName.CreateXmlQualifiedName();

					// Get the namespace Uri based on the definition of the attribute
					string nsuri = GetNamespaceUri(attribute, arrayTypeXmlQualifiedName.Namespace);

					// When the prefix resolves, its URI replaces it; otherwise the name stays as
					// it was built from the string.
					if (nsuri != "")
						arrayTypeXmlQualifiedName = new XmlQualifiedName(arrayTypeXmlQualifiedName.Name, nsuri);

					// With resulting namespace Uri, find the type
					return FindType(schemas, arrayTypeXmlQualifiedName);
				}
			}

			return null;
		}

		/// <summary>
		/// Checks the declarations on the node, then on each ancestor in turn, so the nearest
		/// declaration wins. Returns an empty string when nothing up to the root declares the
		/// prefix.
		/// </summary>
		private static string GetNamespaceUri(XmlSchemaObject node, string prefix)
		{
			foreach (XmlQualifiedName qname in node.Namespaces.ToArray())
			{
				if (qname.Name == prefix)
					return qname.Namespace;
			}

			if (node.Parent != null)
				return GetNamespaceUri(node.Parent, prefix);

			return "";
		}

		/// <summary>
		/// Returns the first match in the order the schemas are enumerated, or null. SchemaTypes
		/// holds global types only after compilation.
		/// </summary>
		private static XmlSchemaType FindType(IEnumerable<XmlSchema> schemas, XmlQualifiedName typeName)
		{
			foreach (XmlSchema schema in schemas)
			{
				XmlSchemaType match = (XmlSchemaType)schema.SchemaTypes[typeName];

				if (match != null)
					return match;
			}

			return null;
		}


		/// <summary>
		/// Appends attribute declarations to targetAttributes in walk order and expands each
		/// attribute group reference recursively in place. Other objects are skipped. Every
		/// referenced group must be found in schemas, because FindAttributeGroup returns null
		/// otherwise.
		/// </summary>
		public static void CollectAttributes(List<XmlSchema> schemas, XmlSchemaObjectCollection xmlAttributes, List<XmlSchemaAttribute> targetAttributes)
        {
            foreach (XmlSchemaObject obj in xmlAttributes)
            {
                if (obj is XmlSchemaAttribute)
                {
                    XmlSchemaAttribute xmlSchemaAttribute = (XmlSchemaAttribute)obj;

                    // Child declaration takes priority over these from the groups
                    targetAttributes.RemoveAll(a => (a.QualifiedName.Equals(xmlSchemaAttribute.QualifiedName)));

                    targetAttributes.Add(xmlSchemaAttribute);
                }
                else if (obj is XmlSchemaAttributeGroupRef)
                {
                    XmlSchemaAttributeGroupRef group = (XmlSchemaAttributeGroupRef)obj;
                    XmlSchemaObjectCollection subAttributes = FindAttributeGroup(schemas, group.RefName).Attributes;
                    CollectAttributes(schemas, subAttributes, targetAttributes);
                }
            }
        }

		/// <summary>
		/// The first schema, in enumeration order, whose post-compilation AttributeGroups table
		/// holds the name wins; otherwise returns null.
		/// </summary>
		private static XmlSchemaAttributeGroup FindAttributeGroup(IEnumerable<XmlSchema> schemas, XmlQualifiedName groupName)
        {
            foreach (XmlSchema schema in schemas)
            {
                XmlSchemaAttributeGroup match = schema.AttributeGroups[groupName] as XmlSchemaAttributeGroup;
                
                if (match != null) 
					return match;
            }

            return null;
        }

        /// <summary>
        /// XmlSchemaUse.None, meaning no use was stated, falls to the default and becomes Optional,
        /// matching the XSD default.
        /// </summary>
        public static SchemaAttributeUse GetUse(this XmlSchemaUse use)
        {
            switch (use)
            {
                case XmlSchemaUse.Optional: return SchemaAttributeUse.Optional;
                case XmlSchemaUse.Prohibited: return SchemaAttributeUse.Prohibited;
                case XmlSchemaUse.Required: return SchemaAttributeUse.Required;
                default: return SchemaAttributeUse.Optional;
            }
        }

        /// <summary>
        /// Only the exact Extension and Restriction values match. Any other flag value or
        /// combination, None included, becomes Extension.
        /// </summary>
        public static SchemaTypeDerivationMethod GetDerivationMethod(this XmlSchemaDerivationMethod derivationMethod)
        {
            switch (derivationMethod)
            {
                case XmlSchemaDerivationMethod.Extension: return SchemaTypeDerivationMethod.Extension;
                case XmlSchemaDerivationMethod.Restriction: return SchemaTypeDerivationMethod.Restriction;
                default: return SchemaTypeDerivationMethod.Extension;
            }
        }

        /// <summary>
        /// Collapses XSD type codes into the model's few types. Decimal, float and double become
        /// Float, the listed integer codes become Integer, and base64Binary becomes Binary. Every
        /// other code, such as hexBinary or duration, becomes String, so Unknown and AnyType are
        /// never returned.
        /// </summary>
        public static XmlPrimitiveType ToXmlPrimitiveType(this XmlTypeCode xmlType)
        {
            switch (xmlType)
            {
                case XmlTypeCode.Boolean: return XmlPrimitiveType.Boolean;
                case XmlTypeCode.Date: return XmlPrimitiveType.Date;
                case XmlTypeCode.Time: return XmlPrimitiveType.Time;
                case XmlTypeCode.DateTime: return XmlPrimitiveType.DateTime;
                case XmlTypeCode.Decimal:
                case XmlTypeCode.Float:
                case XmlTypeCode.Double:
                    return XmlPrimitiveType.Float;
                case XmlTypeCode.Integer:
                case XmlTypeCode.NonPositiveInteger:
                case XmlTypeCode.NegativeInteger:
                case XmlTypeCode.Long:
                case XmlTypeCode.Int:
                case XmlTypeCode.Short:
                case XmlTypeCode.Byte:
                case XmlTypeCode.NonNegativeInteger:
                case XmlTypeCode.UnsignedLong:
                case XmlTypeCode.UnsignedInt:
                case XmlTypeCode.UnsignedShort:
                case XmlTypeCode.UnsignedByte:
                case XmlTypeCode.PositiveInteger:
                    return XmlPrimitiveType.Integer;
                case XmlTypeCode.Base64Binary: return XmlPrimitiveType.Binary;
                default: return XmlPrimitiveType.String;
            }
        }

        /// <summary>
        /// Names outside the XSD namespace give Unknown. Matching is case-sensitive, and any
        /// unlisted XSD name, such as string, anyType or base64Binary, gives String.
        /// </summary>
        public static XmlPrimitiveType FromBuiltInXsdType(this XmlQualifiedName qname)
        {
			if (qname.Namespace != XmlSchema.Namespace)
				return XmlPrimitiveType.Unknown;

            switch (qname.Name)
            {
                case "boolean": return XmlPrimitiveType.Boolean;
                case "integer":
                case "long":
                case "int":
                case "short":
                case "byte":
                case "nonPositiveInteger":
                case "negativeInteger":
                case "nonNegativeInteger":
                case "unsignedLong":
                case "positiveInteger":
                case "unsignedInt":
                case "unsignedShort":
                case "unsignedByte":
                    return XmlPrimitiveType.Integer;
                case "date": return XmlPrimitiveType.Date;
                case "time": return XmlPrimitiveType.Time;
                case "dateTime": return XmlPrimitiveType.DateTime;
                case "decimal":
                case "double":
                case "float":
                    return XmlPrimitiveType.Float;
                default: return XmlPrimitiveType.String;
            }
        }

        /// <summary>
        /// Date, time and dateTime all collapse to DateTime, and AnyType is treated as String.
        /// Unknown, or any unlisted value, gives DataType.Unknown.
        /// </summary>
        public static DataType ToDataType(this XmlPrimitiveType xmlPrimitiveType)
        {
            switch (xmlPrimitiveType)
            {
                case XmlPrimitiveType.Boolean: return DataType.Boolean;
                case XmlPrimitiveType.Date:
                case XmlPrimitiveType.Time:
                case XmlPrimitiveType.DateTime: return DataType.DateTime;
                case XmlPrimitiveType.Float: return DataType.Float;
                case XmlPrimitiveType.Integer: return DataType.Integer;
                case XmlPrimitiveType.Binary: return DataType.Binary;
                case XmlPrimitiveType.String:
                case XmlPrimitiveType.AnyType: return DataType.String;
                default: return DataType.Unknown;
            }
        }
    }
}
