/*
 * Gives the prefix and namespace pairs that the builders use for WSDL, XML Schema, and the WSDL
 * SOAP and HTTP bindings; each access returns a new PrefixedNamespace.
 */
namespace Zenranix.Modeler.Integration
{
	public static class WsdlNamespaces
	{
		public static PrefixedNamespace Wsdl
		{
			get { return new PrefixedNamespace("wsdl", "http://schemas.xmlsoap.org/wsdl/"); }
		}

		public static PrefixedNamespace Xsd
		{
			get { return new PrefixedNamespace("xsd", "http://www.w3.org/2001/XMLSchema"); }
		}

		public static PrefixedNamespace Soap
		{
			get { return new PrefixedNamespace("soap", "http://schemas.xmlsoap.org/wsdl/soap/"); }
		}

		public static PrefixedNamespace Http
		{
			get { return new PrefixedNamespace("http", "http://schemas.xmlsoap.org/wsdl/http/"); }
		}
	}
}
