/*
 * Holds one shared XML namespace for building qualified element and attribute names.
 */
using System.Xml.Linq;

namespace Zenranix.Modeler.Integration.DataContract.Parsers;

public static class Namespaces
{
    public static readonly XNamespace mx = "http://www.vendor.example/Protocols/VendorData";
}
