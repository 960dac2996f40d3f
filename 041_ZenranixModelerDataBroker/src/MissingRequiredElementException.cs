/*
 * Exceptions the feed parser throws when a required XML attribute or element is absent; the
 * namespace appears in braces, e.g. {}href for an unqualified attribute.
 */
using System.Xml.Linq;

namespace Zenranix.Modeler.DataBroker
{
	public class MissingRequiredAttributeException : ServiceFeedXmlDocumentException
	{
		public MissingRequiredAttributeException(XElement parent, XNamespace ns, string name) : 
			base($"Missing required attribute: {{{ns}}}{name} for element {parent.Name}")
		{
		}
	}

	public class MissingRequiredElementException : ServiceFeedXmlDocumentException
	{
		public MissingRequiredElementException(XElement parent, XNamespace ns, string name) : 
			base($"Missing required element: {{{ns}}}{name} under {parent.Name}")
		{
		}
	}
}
