/*
 * Helpers for working with XML Schema sets. They split and prefix qualified names written as
 * namespace:local strings, serialise a schema, detect SOAP-encoded arrays, flatten attribute
 * declarations and map XSD types to the modeler's primitive types. Names are split at the last
 * colon, so a namespace that itself contains colons stays whole. Lookups across several schemas
 * return the first match in the order given.
 */
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    public static class XmlSchemaUtil
    {
        public static XmlQualifiedName CreateXmlQualifiedName(this string qname)
        {
            if (qname is null)
            {
                throw new ArgumentNullException(nameof(qname));
            }

            var colonIndex = qname.LastIndexOf(':');
            // Example: "urn:shop:Order" gives Name Order and Namespace urn:shop. "tns:Order" gives
            // Namespace tns, which is still an unresolved prefix. "Order" gives an empty
            // namespace.
            return colonIndex == -1 ? new XmlQualifiedName(qname) : new XmlQualifiedName(qname[(colonIndex + 1)..], qname[..colonIndex]);
        }

        /// <summary>
        /// A known namespace is replaced by the prefix tns, soap or xsd, and any other name is
        /// returned unchanged. When targetNamespace is empty, a name without a colon matches the
        /// first test and gets tns:.
        /// </summary>
        public static string GetPrefixedName(this string xmlQualifiedName, string targetNamespace)
        {
            if (xmlQualifiedName.GetNamespace() == targetNamespace)
            {
                return $"tns:{xmlQualifiedName.GetLocalName()}";
            }

            if (xmlQualifiedName.GetNamespace() == "http://schemas.xmlsoap.org/soap/encoding/")
            {
                return $"soap:{xmlQualifiedName.GetLocalName()}";
            }

            if (xmlQualifiedName.GetNamespace() == "http://www.w3.org/2001/XMLSchema")
            {
                return $"xsd:{xmlQualifiedName.GetLocalName()}";
            }

            return xmlQualifiedName;
        }

        /// <summary>
        /// Null or empty input gives an empty string. Without a colon, the whole string is the
        /// local name.
        /// </summary>
        public static string GetLocalName(this string qualifiedName)
        {
            if (string.IsNullOrEmpty(qualifiedName))
            {
                return string.Empty;
            }

            if (!qualifiedName.Contains(":"))
            {
                return qualifiedName;
            }

            var index = qualifiedName.LastIndexOf(":", StringComparison.Ordinal);
            return qualifiedName[(index + 1)..];
        }

        /// <summary>
        /// Counterpart of GetLocalName: returns everything before the last colon, or an empty
        /// string when there is no colon.
        /// </summary>
        public static string GetNamespace(this string qualifiedName)
        {
            if (string.IsNullOrEmpty(qualifiedName))
            {
                return string.Empty;
            }

            if (!qualifiedName.Contains(":"))
            {
                return string.Empty;
            }

            var index = qualifiedName.LastIndexOf(":", StringComparison.Ordinal);
            return qualifiedName[..index];
        }

        /// <summary>
        /// The schema is written through a StringWriter over the builder, created with UTF-8, and
        /// the accumulated text is returned.
        /// </summary>
        public static string GetContents(this XmlSchema schema)
        {
            var sb = new StringBuilder();
            StringWriter writer = new StringWriterWithEncoding(sb, Encoding.UTF8);

            schema.Write(writer);
            return sb.ToString();
        }

        /// <summary>
        /// Recognises a SOAP-encoded array: a complex type derived from soapenc:Array by
        /// complexContent restriction, whose soapenc:arrayType attribute carries a wsdl:arrayType
        /// value. Any other shape gives None.
        /// </summary>
        public static Option<ISoapArray> FindSoapArrayItemType(IEnumerable<XmlSchema> schemas, XmlSchemaType schemaType)
        {
            if (schemaType is not XmlSchemaComplexType xmlSchemaComplexType)
            {
                return Option.None;
            }

            if (xmlSchemaComplexType.BaseXmlSchemaType is not XmlSchemaComplexType baseComplexType)
            {
                return Option.None;
            }

            // XmlQualifiedName.ToString joins the namespace and the name with a colon, so the
            // check compares against that joined form.
            if (baseComplexType.QualifiedName.ToString() != "http://schemas.xmlsoap.org/soap/encoding/:Array")
            {
                return Option.None;
            }

            if (xmlSchemaComplexType.ContentModel?.Content is not XmlSchemaComplexContentRestriction xmlSchemaComplexContentRestriction)
            {
                return Option.None;
            }

            foreach (var schemaAttribute in xmlSchemaComplexContentRestriction.Attributes)
            {
                if (schemaAttribute is not XmlSchemaAttribute xmlSchemaAttribute)
                {
                    continue;
                }
                if (xmlSchemaAttribute.QualifiedName.ToString() != "http://schemas.xmlsoap.org/soap/encoding/:arrayType")
                {
                    continue;
                }
                // The wsdl:arrayType value is not part of the schema object model, so it is read
                // from UnhandledAttributes.
                if (xmlSchemaAttribute.UnhandledAttributes == null)
                {
                    continue;
                }
                foreach (var xmlAttribute in xmlSchemaAttribute.UnhandledAttributes)
                {
                    if (xmlAttribute.NamespaceURI + ":" + xmlAttribute.LocalName != "http://schemas.xmlsoap.org/wsdl/:arrayType")
                    {
                        continue;
                    }

                    string str = xmlAttribute.Value;
                    // Examples: "xsd:string[]" is treated as one-dimensional. "xsd:string[][]" and
                    // "xsd:int[,]" both end in ] and give a multi-dimensional result. A value with
                    // no closing bracket is skipped.
                    if (!str.EndsWith("[]") || str.EndsWith("][]"))
                    {
                        if (str.EndsWith("]"))
                        {
                            return new MultiDimensionalSoapArray();
                        }
                        continue;
                    }
                    // Removing the trailing [] from "xsd:string[]" leaves xsd:string. Its prefix,
                    // xsd, is then looked up in the namespace declarations around the attribute.
                    var qualifiedName = str[..^2].CreateXmlQualifiedName();
                    var resolvedNamespace = GetNamespaceUri(xmlSchemaAttribute, qualifiedName.Namespace);
                    // When no declaration binds the prefix, the name keeps the prefix as its
                    // namespace.
                    if (resolvedNamespace != "")
                    {
                        qualifiedName = new XmlQualifiedName(qualifiedName.Name, resolvedNamespace);
                    }
                    // FindType returns null when no schema defines the type, so the array's item
                    // type can be null.
                    return new SingleDimensionalSoapArray(FindType(schemas, qualifiedName));
                }
            }
            return Option.None;
        }

        /// <summary>
        /// Walks from the node up through its parents. Returns the URI bound to the prefix in the
        /// nearest declaring Namespaces collection, or an empty string once the top is reached.
        /// </summary>
        private static string GetNamespaceUri(XmlSchemaObject? node, string prefix)
        {
            while (true)
            {
                foreach (var mNamespace in node.Namespaces.ToArray())
                {
                    if (mNamespace.Name == prefix)
                    {
                        return mNamespace.Namespace;
                    }
                }

                if ((node.Parent != null) == false)
                {
                    return "";
                }
                node = node.Parent;
            }
        }

        /// <summary>
        /// Returns null when no schema defines the name.
        /// </summary>
        private static XmlSchemaType FindType(IEnumerable<XmlSchema> schemas, XmlQualifiedName? typeName)
        {
            foreach (var xmlSchema in schemas)
            {
                if (xmlSchema.SchemaTypes[typeName] is XmlSchemaType xmlSchemaType)
                {
                    return xmlSchemaType;
                }
            }
            return null;
        }

        /// <summary>
        /// Flattens attribute declarations into targetAttributes and expands group references
        /// recursively. A later declaration with the same qualified name removes the earlier one
        /// and is appended at the end.
        /// </summary>
        public static void CollectAttributes(List<XmlSchema> schemas, XmlSchemaObjectCollection xmlAttributes, List<XmlSchemaAttribute> targetAttributes)
        {
            foreach (var schemaObject in xmlAttributes)
            {
                if (schemaObject is XmlSchemaAttribute xmlSchemaAttribute)
                {
                    // Example: if a group already added an attribute named code and this
                    // collection declares code again, the list ends up with a single code entry,
                    // the newer one.
                    targetAttributes.RemoveAll(a => a.QualifiedName.Equals(xmlSchemaAttribute.QualifiedName));
                    targetAttributes.Add(xmlSchemaAttribute);
                    continue;
                }

                if (schemaObject is XmlSchemaGroupRef xmlSchemaGroupRef)
                {
                    var xmlSchemaObjectCollection = FindAttributeGroup(schemas, xmlSchemaGroupRef.RefName).Attributes;
                    CollectAttributes(schemas, xmlSchemaObjectCollection, targetAttributes);
                }

                if (schemaObject is XmlSchemaAttributeGroupRef xmlSchemaAttributeGroupRef)
                {
                    var xmlSchemaObjectCollection = FindAttributeGroup(schemas, xmlSchemaAttributeGroupRef.RefName).Attributes;
                    CollectAttributes(schemas, xmlSchemaObjectCollection, targetAttributes);
                }
            }
        }

        /// <summary>
        /// Returns null when no schema defines an attribute group with that name.
        /// </summary>
        private static XmlSchemaAttributeGroup FindAttributeGroup(IEnumerable<XmlSchema> schemas, XmlQualifiedName? groupName)
        {
            foreach (var xmlSchema in schemas)
            {
                if ((xmlSchema.AttributeGroups[groupName] is XmlSchemaAttributeGroup xmlSchemaAttributeGroup) == false)
                {
                    continue;
                }
                return xmlSchemaAttributeGroup;
            }
            return null;
        }

        /// <summary>
        /// XmlSchemaUse.None, the value when no use is written, maps to Optional, as does Optional
        /// itself.
        /// </summary>
        public static SchemaAttributeUse GetUse(this XmlSchemaUse use)
        {
            return use switch
            {
                XmlSchemaUse.Optional => SchemaAttributeUse.Optional,
                XmlSchemaUse.Prohibited => SchemaAttributeUse.Prohibited,
                XmlSchemaUse.Required => SchemaAttributeUse.Required,
                _ => SchemaAttributeUse.Optional
            };
        }

        /// <summary>
        /// Only Extension and Restriction have counterparts. Every other value, Empty included,
        /// falls back to Extension.
        /// </summary>
        public static SchemaTypeDerivationMethod GetDerivationMethod(this XmlSchemaDerivationMethod derivationMethod)
        {
            return derivationMethod switch
            {
                XmlSchemaDerivationMethod.Extension => SchemaTypeDerivationMethod.Extension,
                XmlSchemaDerivationMethod.Restriction => SchemaTypeDerivationMethod.Restriction,
                _ => SchemaTypeDerivationMethod.Extension
            };
        }

        /// <summary>
        /// Float and Double both map to Float. Long and UnsignedLong map to Long, and the other
        /// listed integer codes map to Integer. Any code not listed, such as anyURI or duration,
        /// maps to String.
        /// </summary>
        public static PrimitiveType ToPrimitiveType(this XmlTypeCode xmlType)
        {
            return xmlType switch
            {
                XmlTypeCode.Boolean => PrimitiveType.Boolean,
                XmlTypeCode.Date => PrimitiveType.Date,
                XmlTypeCode.Time => PrimitiveType.Time,
                XmlTypeCode.DateTime => PrimitiveType.DateTime,
                XmlTypeCode.Decimal => PrimitiveType.Decimal,
                XmlTypeCode.Float or XmlTypeCode.Double => PrimitiveType.Float,
                XmlTypeCode.Integer or
                XmlTypeCode.NonPositiveInteger or
                XmlTypeCode.NegativeInteger or
                XmlTypeCode.Int or
                XmlTypeCode.Short or
                XmlTypeCode.Byte or
                XmlTypeCode.NonNegativeInteger or
                XmlTypeCode.UnsignedInt or
                XmlTypeCode.UnsignedShort or
                XmlTypeCode.UnsignedByte or
                XmlTypeCode.PositiveInteger => PrimitiveType.Integer,
                XmlTypeCode.Long or XmlTypeCode.UnsignedLong => PrimitiveType.Long,
                XmlTypeCode.Base64Binary => PrimitiveType.Binary,
                _ => PrimitiveType.String
            };
        }

        /// <summary>
        /// Works from the type name alone. A name outside the XML Schema namespace gives Unknown.
        /// An XSD name that is not listed, base64Binary included, gives String.
        /// </summary>
        public static PrimitiveType FromBuiltInXsdType(this XmlQualifiedName qname)
        {
            if (qname.Namespace != "http://www.w3.org/2001/XMLSchema")
            {
                return PrimitiveType.Unknown;
            }
            return qname.Name switch
            {
                "boolean" => PrimitiveType.Boolean,
                "integer" or
                "int" or
                "short" or
                "byte" or
                "nonPositiveInteger" or
                "nonNegativeInteger" or
                "negativeInteger" or
                "positiveInteger" or
                "unsignedInt" or
                "unsignedShort" or
                "unsignedByte" => PrimitiveType.Integer,
                "long" or "unsignedLong" => PrimitiveType.Long,
                "date" => PrimitiveType.Date,
                "time" => PrimitiveType.Time,
                "dateTime" => PrimitiveType.DateTime,
                "decimal" => PrimitiveType.Decimal,
                "float" or "double" => PrimitiveType.Float,
                _ => PrimitiveType.String
            };
        }

        /// <summary>
        /// XDocument.Parse throws on malformed text. A missing root, or a root without a
        /// targetNamespace attribute, gives an empty string.
        /// </summary>
        public static string GetTargetNamespaceOfRootElementXml(string contents)
        {
            return XDocument.Parse(contents).Root?.Attribute("targetNamespace")?.Value ?? string.Empty;
        }
    }
}
