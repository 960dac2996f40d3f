/*
 * Parses service feed XML into a ServiceFeed. It reads the root's xml:base attribute and a
 * workspace element in the document's default namespace with an atom title. Each collection in
 * that workspace needs an unqualified href attribute and an atom title. The root element's own
 * name is not checked. Missing parts throw the missing-element or missing-attribute exceptions,
 * malformed XML is rethrown as ServiceFeedXmlDocumentException, and TryParse turns any exception
 * into a failed result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using System.Xml.Linq;
using System.Xml;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataBroker
{
	public static class ServiceFeedParser
	{
		private static IEnumerable<Collection> GetCollections(IEnumerable<XElement> collections, XNamespace atomNamespace)
		{
			foreach (var collection in collections)
			{
				// Enumeration is lazy, so these checks run only when the caller materializes the
				// sequence; Parse does that inside its try.
				var hrefAttr = GetRequiredAttribute(collection, XNamespace.None, "href");
				var titleAttr = GetRequiredElement(collection, atomNamespace, "title");

				yield return new Collection
				{
					Href = hrefAttr.Value,
					Title = titleAttr.Value,
				};
			}
		}

		private static XElement GetRequiredElement(XElement parent, XNamespace ns, string name)
		{
			var element = parent.Element(ns + name);
			if (element == null)
			{
				throw new MissingRequiredElementException(parent, ns, name);
			}
			return element;
		}
		
		private static IEnumerable<XElement> GetRequiredElements(XElement parent, XNamespace ns, string name)
		{
			var elements = parent.Elements(ns + name);
			if (elements == null)
			{
				throw new MissingRequiredElementException(parent, ns, name);
			}
			return elements;
		} 
		
		private static XAttribute GetRequiredAttribute(XElement parent, XNamespace ns, string name)
		{
			var attribute = parent.Attribute(ns + name);
			if (attribute == null)
			{
				throw new MissingRequiredAttributeException(parent, ns, name);
			}
			return attribute;
		}
		
		public static Result<ServiceFeed> TryParse(string serviceName, string serviceFeedData)
		{
			try
			{
				return Result.Success(Parse(serviceFeedData));
			}
			catch (Exception ex)
			{
				// Any exception, not only a feed error, becomes a failure carrying the
				// service-specific message.
				return Result.Failure<ServiceFeed>(ex, ProblemDescriptions.CE5221__THERE_ISSUE_WITH_SERVICE_FEED_DEFINITION_SERVICE(serviceName).Message);
			}
		}

        public static ServiceFeed Parse(string content)
        {
			try
			{
				var document = XElement.Parse(content);
				
				var defaultNamespace = document.GetDefaultNamespace();
				// Resolved from namespace declarations in scope on the root element.
				var atomNamespace = document.GetNamespaceOfPrefix("atom");
				
				var baseAttr = GetRequiredAttribute(document, XNamespace.Xml, "base");
				var workspace = GetRequiredElement(document, defaultNamespace, "workspace");
				var workspaceTitle = GetRequiredElement(workspace, atomNamespace, "title");
				var collections = GetRequiredElements(workspace, defaultNamespace, "collection");
				// ToList runs every collection check now, so a missing href or title throws from
				// Parse.
				var collectionList = collections != null ? GetCollections(collections, atomNamespace).ToList() : new List<Collection>();
				
				return new ServiceFeed
				{
					Base = baseAttr.Value,
					Workspace = new Workspace
					{
						Title = workspaceTitle.Value,
						Collections = collectionList,
					},
				};
			}
			catch (XmlException ex)
			{
				// Only XML syntax errors are wrapped here; the missing-part exceptions already
				// derive from this type.
				throw new ServiceFeedXmlDocumentException("Invalid XML document", ex);
			} 
		}
    }
}
