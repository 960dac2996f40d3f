/*
 * Pairs a namespace URI with its prefix; both values can be changed after construction.
 */
namespace Zenranix.Modeler.Integration;

public class PrefixedNamespace
{
  public string Prefix { get; set; }
  public string NamespaceURI { get; set; }

  public PrefixedNamespace(string prefix, string namespaceURI)
  {
    Prefix = prefix;
    NamespaceURI = namespaceURI;
  }
}
