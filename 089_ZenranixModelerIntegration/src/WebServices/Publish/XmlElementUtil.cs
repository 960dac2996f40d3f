/*
 * Extension helpers that build the WSDL and XSD trees. Create turns a prefix:name string into an
 * element in the mapped namespace and appends it, CreateSequence nests a complexType/sequence
 * pair, Attribute sets an attribute and returns the element for chaining, and IndentedXml formats
 * the final text.
 */
using System;
using System.Xml;
using System.Xml.Linq;

namespace Zenranix.Modeler.Integration.WebServices.Publish
{
    /// <summary>
    /// Holds the state of each thread, shared by its callers; a builder's GetWsdlResult or
    /// GetXsdResult points it at that builder's document and namespaces before writing.
    /// </summary>
    public static class XmlElementUtil
    {
        /// <summary>
        /// ThreadStatic fields start out null on every thread, so the document and namespaces must
        /// be assigned on the calling thread before any Create.
        /// </summary>
        [ThreadStatic]
        public static XmlDocument document;
        [ThreadStatic]
        public static XmlNamespaces namespaces;

        public static XmlElement Create(this XmlNode parent, string extendedName)
        {
            // A name without a colon throws; only the first two colon-separated parts are used.
            if (!extendedName.Contains(":"))
                throw new Exception("Name does not contain ':'");

            string[] s = extendedName.Split(':');

            return Create(parent, s[0], s[1]);
        }

        private static XmlElement Create(this XmlNode parent, string prefix, string name)
        {
            // The element is created by the shared document, not by the parent's owner, so the
            // parent must belong to that same document for AppendChild to succeed.
            XmlElement element = document.CreateElement(prefix, name, namespaces[prefix]);
            parent.AppendChild(element);
            return element;
        }

        public static XmlElement CreateSequence(this XmlNode parent)
        {
            XmlElement p = parent.Create("xsd:complexType");
            XmlElement sequence = p.Create("xsd:sequence");
            return sequence;
        }

        public static XmlElement Attribute(this XmlElement element, string name, string value)
        {
            element.SetAttribute(name, value);
            return element;
        }

        /// <summary>
        /// XDocument.ToString leaves out the declaration, so the UTF-8 declaration is prepended
        /// whenever the text lacks it.
        /// </summary>
        public static string IndentedXml(this string text)
        {
            XDocument xDocument = XDocument.Parse(text);
            string xDocumentString = xDocument.ToString();
            if (!xDocumentString.Contains("<?xml version=\"1.0\" encoding=\"UTF-8\"?>"))
                xDocumentString = string.Format("{0}{1}{2}", "<?xml version=\"1.0\" encoding=\"UTF-8\"?>", Environment.NewLine, xDocumentString);
            return xDocumentString;
        }

    }
}
