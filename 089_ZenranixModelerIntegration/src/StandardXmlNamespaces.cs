namespace Zenranix.Modeler.Integration
{
	using System.Collections.ObjectModel;
	using System.Collections.Generic;

	/// <summary>
	/// Defines standard XML namespaces codified by the W3C standard.
	/// </summary>
	public static class StandardXmlNamespaces
	{
		/// <summary>
		/// Gets the standardized XML schema name.
		/// </summary>
		public static string XmlSchema => "http://www.w3.org/2001/XMLSchema";

		/// <summary>
		/// Gets the standardized XML namespace.
		/// </summary>
		public static string Xml => "http://www.w3.org/XML/1998/namespace";

		/// <summary>
		/// These namespaces only feed Namespaces, which suppresses support messages for types that
		/// belong to them.
		/// </summary>
		private static string Wsdl => "http://schemas.xmlsoap.org/wsdl";

		private static string Http => "http://schemas.xmlsoap.org/wsdl/http";

		private static string Soap => "http://schemas.xmlsoap.org/wsdl/soap";

		/// <summary>
		/// This entry ends with a trailing slash, and matching is by exact string, so the form
		/// without the slash is not treated as standard.
		/// </summary>
		private static string SoapEncoding => "http://schemas.xmlsoap.org/soap/encoding/";

		/// <summary>
		/// Standard namespaces.
		/// </summary>
		public static readonly ReadOnlyCollection<string> Namespaces = new List<string>
		{
			Xml,
			XmlSchema,
			Wsdl,
			Http,
			Soap,
			SoapEncoding
		}.AsReadOnly();

		/// <summary>
		/// Standard XML schema ids.
		/// </summary>
		/// <remarks>
		/// Typical ids are "xml.xsd" or "xmlschema.xsd".
		/// </remarks>
		public static readonly ReadOnlyCollection<string> Ids = new List<string>
		{
			"xml.xsd",
			"xmlschema.xsd"
		}.AsReadOnly();
	}
}
