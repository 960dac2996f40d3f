/*
 * Builds an Atom service document as an XML string. It has a service root with xml:base set to the
 * service's token URI, one workspace titled "Default", and one collection per entity set whose
 * href and title are the exposed name. A null service yields an empty string.
 */
using System.Xml.Linq;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.ODataServices.Publish;

[Service(typeof(IAtomServiceFeedBuilder))]
public class AtomServiceFeedBuilder : IAtomServiceFeedBuilder
{
    /// <summary>
    /// The only rejection is a null service.
    /// </summary>
    private bool IsValid(PublishedODataService service)
    {
        if (service == null)
        {
            return false;
        }

        return true;
    }

    public string Build(PublishedODataService service)
    {
        if (!IsValid(service))
        {
            return string.Empty;
        }

        var document = new XDocument {Declaration = new XDeclaration("1.0", "utf-8", null)};

        var serviceElement = GetServiceElement(service);
        document.Add(serviceElement);

        // XDocument.ToString leaves out the declaration, so it is written first, followed by a
        // newline.
        return $"{document.Declaration}{Environment.NewLine}{document}";
    }

    private XElement GetServiceElement(PublishedODataService service)
    {
        // The atom prefix is declared on the root so the nested atom title elements serialize with
        // it.
        return new XElement(
            Namespaces.app + "service",
            new XAttribute(XNamespace.Xmlns + "atom", Namespaces.atom),
            new XAttribute(XNamespace.Xml + "base", service.TokenUri),
            GetWorkspaceElement(service));
    }

    private XElement GetWorkspaceElement(PublishedODataService service)
    {
        return new XElement(
            Namespaces.app + "workspace",
            new XElement(Namespaces.atom + "title", "Default"),
            GetCollectionElements(service));
    }

    private IEnumerable<XElement> GetCollectionElements(PublishedODataService service)
    {
        // Lazy iterator, enumerated when the workspace XElement consumes it.
        foreach (var entitySet in service.EntitySets)
        {
            var collectionElement = new XElement(Namespaces.app + "collection",
                new XAttribute("href", entitySet.ExposedName));
            var titleElement = new XElement(Namespaces.atom + "title", entitySet.ExposedName);
            collectionElement.Add(titleElement);

            yield return collectionElement;
        }
    }
}
