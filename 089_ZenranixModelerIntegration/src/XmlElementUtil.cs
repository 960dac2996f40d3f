/*
 * Fluent extension helpers that the WSDL and XSD writers chain: Create appends a namespaced child
 * and returns that child, while Attribute and the namespace helpers return the same element, and
 * IndentedXml formats the final text.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Zenranix.Modeler.Integration.DataContract;
namespace Zenranix.Modeler.Integration
{
	public static class XmlElementUtil
	{
		public static System.Xml.XmlElement Create(this XmlNode parent, PrefixedNamespace ns, string localName)
		{
			// Works on a document, where the child becomes the root element, and on any node,
			// whose owner document creates the element.
			XmlDocument document = parent as XmlDocument ?? parent.OwnerDocument;
			System.Xml.XmlElement element = document.CreateElement(ns.Prefix, localName, ns.NamespaceURI);
			parent.AppendChild(element);
			return element;
		}

		public static System.Xml.XmlElement CreateSequence(this XmlNode parent)
		{
			// Returns the inner sequence, so callers add their children under
			// complexType/sequence.
			return parent.Create(WsdlNamespaces.Xsd, "complexType")
				.Create(WsdlNamespaces.Xsd, "sequence");
		}

		public static System.Xml.XmlElement Attribute(this System.Xml.XmlElement element, string name, string value)
		{
			element.SetAttribute(name, value);
			return element;
		}

		public static System.Xml.XmlElement DeclareNamespace(this System.Xml.XmlElement element, PrefixedNamespace ns)
		{
			element.Attribute("xmlns:" + ns.Prefix, ns.NamespaceURI);
			return element;
		}

		public static System.Xml.XmlElement DeclareTargetNamespace(this System.Xml.XmlElement element, string targetNamespace)
		{
			element.Attribute(@"targetNamespace", targetNamespace);
			return element;
		}

		public static string IndentedXml(this string text)
		{
			// XDocument.ToString indents the text but leaves out the XML declaration, so a UTF-8
			// declaration is prepended unless that exact text already appears.
			var formatted = XDocument.Parse(text).ToString();
			if (!formatted.Contains(@"<?xml version=""1.0"" encoding=""UTF-8""?>"))
			{
				formatted = @"<?xml version=""1.0"" encoding=""UTF-8""?>" + Environment.NewLine + formatted;
			}
			return formatted;
		}
	}
}
