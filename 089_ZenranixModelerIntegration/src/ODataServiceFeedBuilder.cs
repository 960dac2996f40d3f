using System;
using System.Linq;
using System.Xml.Linq;

namespace Zenranix.Modeler.Integration
{
	/// <summary>
	/// Writes the Atom service document of a published OData service: one collection per published
	/// resource, named by the resource's path (its entity set name), relative to the service URI.
	/// </summary>
	public class ODataServiceFeedBuilder
	{
		private readonly PublishedODataService service;

		public ODataServiceFeedBuilder(PublishedODataService service)
		{
			this.service = service;
		}

		public string Build()
		{
			var document = new XDocument(new XDeclaration("1.0", "utf-8", null),
				new XElement(Namespaces.app + "service",
					new XAttribute(XNamespace.Xmlns + "atom", Namespaces.atom),
					new XAttribute(XNamespace.Xml + "base", service.TokenUri),
					new XElement(Namespaces.app + "workspace",
						new XElement(Namespaces.atom + "title", "Default"),
						service.Resources.Select(resource =>
							new XElement(Namespaces.app + "collection",
								new XAttribute("href", resource.Path),
								new XElement(Namespaces.atom + "title", resource.Path))))));

			// XDocument.ToString leaves out the declaration, so it is written on its own line first.
			return $"{document.Declaration}{Environment.NewLine}{document}";
		}
	}
}
