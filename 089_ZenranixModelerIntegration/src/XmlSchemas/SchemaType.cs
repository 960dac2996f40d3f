/*
 * Model of one imported XSD type: simple content with a primitive type and facets, or complex
 * content with a group tree, attributes and an optional base. It keeps its owning Schema to search
 * for derived types.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.XmlSchemas {
	[DebuggerDisplay("SchemaType {XmlQualifiedName}")]
	public class SchemaType {
		private XmlQualifiedName xmlQualifiedName;
		
		public SchemaType(Schema schema) {
			Schema = schema;
			XmlQualifiedName = XmlQualifiedName.Empty;
			Attributes = new List<SchemaAttribute>();
			Facets = new List<SchemaFacet>();
			SupportedByExport = true;			
		}

		private Schema Schema { get; set; }

		public bool IsAbstract { get; set; }

		public SchemaType BaseType { get; set; }

		public SchemaTypeDerivationMethod DerivedBy { get; set; }

		public XmlQualifiedName XmlQualifiedName {
			get {
				return xmlQualifiedName;
			}
			set {
				xmlQualifiedName = value;
			}
		}

		public bool HasSimpleContent { get; set; }

		public XmlPrimitiveType SimpleType { get; set; }

		public SchemaElement Group { get; set; }

		public List<SchemaAttribute> Attributes {
			get; private set;
		}

		public List<SchemaFacet> Facets { get; private set; }

		public bool SupportedByExport { get; set; }

		/// <summary>
		/// Returns this type first, then each other type in the owning schema whose BaseType chain
		/// reaches it; with C deriving B deriving A, A yields A, then B and C in schema order.
		/// </summary>
		public IEnumerable<SchemaType> GetSubTypesIncludingSelf() {
			var res = new List<SchemaType> { this };
			res.AddRange(Schema.Types.Where(t => t != this && t.DerivesFrom(this)));
			return res.ReadOnly();
		}

		/// <summary>
		/// Walks BaseType links upward until it meets the given type or a type with no base.
		/// </summary>
		private bool DerivesFrom(SchemaType type) {
			if (this == type) {
				return true;
			}

			if (this.BaseType == null) {
				return false;
			}

			return this.BaseType.DerivesFrom(type);
		}
	}
}
