/*
 * Node of the imported content model tree: a named, typed value element or a sequence, choice or
 * all group holding child nodes. Occurrence bounds default to exactly once, and -1 stands for an
 * unbounded count.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;

namespace Zenranix.Modeler.Integration.XmlSchemas {
	public class SchemaElement {
		private readonly IList<SchemaElement> children;

		public SchemaElement(ElementType elementType) {
			ElementType = elementType;
			MinOccurs = 1;
			MaxOccurs = 1;
			Nillable = false;
			XmlQualifiedName = XmlQualifiedName.Empty;
			children = new List<SchemaElement>();
		}

		public SchemaElement(ElementType elementType, XmlQualifiedName qualifiedName)
			: this(elementType) {
			XmlQualifiedName = qualifiedName;
		}

		public IList<SchemaElement> Children {
			get { return children; }
		}

		public void AddChildElement(SchemaElement element) {
			children.Add(element);
		}

		public int MinOccurs { get; set; }

		public int MaxOccurs { get; set; }

		public bool Nillable { get; set; }

		public ElementType ElementType { get; set; }

		public XmlQualifiedName XmlQualifiedName { get; private set; }

		public SchemaType Type { get; set; }

		public int MaxLength { get; set; }

		/// <summary>
		/// XmlSchemaParticle reports maxOccurs="unbounded" as decimal.MaxValue, which maps to -1;
		/// any other value is truncated to int, e.g. 3m gives 3.
		/// </summary>
		public void SetMinOccurs(decimal occurrence) {
			MinOccurs = occurrence == decimal.MaxValue ? -1 : (int)occurrence;
		}

		public void SetMaxOccurs(decimal occurrence) {
			MaxOccurs = occurrence == decimal.MaxValue ? -1 : (int)occurrence;
		}
	}
}
