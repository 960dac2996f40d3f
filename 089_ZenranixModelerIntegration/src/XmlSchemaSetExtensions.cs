/*
 * Adds schemas to an XmlSchemaSet through readers that skip DTDs. A schema can come from a URI,
 * which must pass a validator first, or from a string in memory. The file also registers the
 * built-in xml and XML Schema namespace schemas from embedded resources when the set lacks them.
 */
using System.Xml;
using System.Xml.Schema;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    public static class XmlSchemaSetExtensions
    {
        public static void AddIgnoreDtd(this XmlSchemaSet schemaSet, string targetNamespace, Uri schemaUri, XmlResolver resolver, IUriValidator uriValidator)
        {
            var settings = new XmlReaderSettings
            {
                DtdProcessing = DtdProcessing.Ignore,
                XmlResolver = resolver,
            };

            var absoluteUri = schemaUri.AbsoluteUri;
            // The check runs before any reader opens the URI, so a rejected URI throws
            // NotSupportedException without being fetched.
            if (!uriValidator.IsAllowed(absoluteUri, true, true, true))
            {
                throw new NotSupportedException("Uri not allowed.");
            }

            using var xmlReader = XmlReader.Create(absoluteUri, settings);
            schemaSet.Add(targetNamespace, xmlReader);
        }

        public static void AddIgnoreDtd(this XmlSchemaSet schemaSet, string targetNamespace, string content, string baseUri)
        {
            var settings = new XmlReaderSettings
            {
                DtdProcessing = DtdProcessing.Ignore,
            };

            using var stringReader = new StringReader(content);
            // baseUri gives the reader a location against which relative references in the content
            // are resolved.
            using var xmlReader = XmlReader.Create(stringReader, settings, baseUri);
            schemaSet.Add(targetNamespace, xmlReader);
        }

        public static void AddStandardXmlNamespaces(this XmlSchemaSet schemaSet)
        {
            if (!schemaSet.Contains(StandardXmlNamespaces.Xml))
            {
                // The Contains checks keep a second call from adding these schemas again.
                schemaSet.AddIgnoreDtd(StandardXmlNamespaces.Xml, Resources.Xml_xsd, "");
            }

            if (!schemaSet.Contains(StandardXmlNamespaces.XmlSchema))
            {
                schemaSet.AddIgnoreDtd(StandardXmlNamespaces.XmlSchema, Resources.XMLSchema_xsd, "");
            }
        }
    }
}
