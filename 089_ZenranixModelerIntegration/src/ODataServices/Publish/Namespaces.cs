/*
 * Holds the XML namespaces used when writing the OData metadata documents: EDMX, data-services
 * metadata, EDM, Atom, AtomPub and the mx namespace.
 */
using System.Xml.Linq;

namespace Zenranix.Modeler.Integration.ODataServices.Publish {

public static class Namespaces {
	//http://odata.org/developers/protocols/
	//http://odata.org/developers/protocols/csdl
	public static readonly XNamespace edmx = "http://schemas.microsoft.com/ado/2007/06/edmx";
	public static readonly XNamespace m = "http://schemas.microsoft.com/ado/2007/08/dataservices/metadata";
	public static readonly XNamespace edm = "http://schemas.microsoft.com/ado/2009/11/edm";
	public static readonly XNamespace atom = "http://www.w3.org/2005/Atom";
	public static readonly XNamespace app = "http://www.w3.org/2007/app";
	/// <summary>
	/// The property builder uses mx for the isAttribute marker it puts on id members.
	/// </summary>
	public static readonly XNamespace mx = "http://www.zenranix.example/Protocols/ZenranixData";
}
}
