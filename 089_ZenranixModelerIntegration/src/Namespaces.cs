/*
 * Holds the XML namespaces used to build the metadata document: the EDMX wrapper, the
 * data-services metadata attributes, the CSDL schema elements, Atom, AtomPub and an extension
 * namespace for attributes such as isAttribute.
 */
using System.Xml.Linq;

namespace Zenranix.Modeler.Integration
{
    public static class Namespaces
    {
        public static readonly XNamespace edmx = (XNamespace) "http://schemas.microsoft.com/ado/2007/06/edmx";
        public static readonly XNamespace m = (XNamespace) "http://schemas.microsoft.com/ado/2007/08/dataservices/metadata";
        public static readonly XNamespace edm = (XNamespace) "http://schemas.microsoft.com/ado/2009/11/edm";
        public static readonly XNamespace atom = (XNamespace) "http://www.w3.org/2005/Atom";
        public static readonly XNamespace app = (XNamespace) "http://www.w3.org/2007/app";
        public static readonly XNamespace mx = (XNamespace) "http://www.zenranix.com/Protocols/ZenranixData"; 
    }
}
