/*
 * Builds an AtomPub-style service document for a published Kafka service. Its service element has
 * the broker URL constant's full name as xml:base and holds one workspace titled with the service
 * name. The workspace has one collection per resource, with the topic name as href and the exposed
 * name as title.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Zenranix.Modeler.Integration;

namespace Zenranix.Modeler.DataBroker.Services {
	public class ServiceFeedBuilder {

		private readonly PublishedKafkaService service;

		public ServiceFeedBuilder(PublishedKafkaService service) {
			this.service = service;
		}

		private bool IsValid() {
			return service != null && service.BrokerUrlId != null;
		}

		public string Build() {
			// Returns an empty string, not an error, when the service or its broker URL id is
			// null.
			if (IsValid() == false) return string.Empty;
			XDocument document = new XDocument {Declaration = new XDeclaration("1.0", "utf-8", null)};

			XElement serviceElement = GetServiceElement();
			document.Add(serviceElement);

			// The declaration is prepended by hand because XDocument.ToString leaves it out.
			return $"{document.Declaration}{System.Environment.NewLine}{document}";
		}

		private XElement GetServiceElement() {
			return new XElement(
				Namespaces.app + "service",
				new XAttribute(XNamespace.Xmlns + "atom", Namespaces.atom),
				new XAttribute(XNamespace.Xml + "base", service.BrokerUrlId.FullName),
				GetWorkspaceElement()
			);
		}

		private XElement GetWorkspaceElement() {
			return new XElement(Namespaces.app + "workspace",
				new XElement(Namespaces.atom + "title", service.ServiceName),
				GetCollectionElements()
			);
		}

		private IEnumerable<XElement> GetCollectionElements() {
			foreach (PublishedKafkaResource  kvp in service.Resources) {
				var collectionElement = new XElement(Namespaces.app + "collection",
					new XAttribute("href", kvp.TopicName));
				var titleElement = new XElement(Namespaces.atom + "title", kvp.ExposedName);
				collectionElement.Add(titleElement);

				yield return collectionElement;
			}
		}
	}
}
