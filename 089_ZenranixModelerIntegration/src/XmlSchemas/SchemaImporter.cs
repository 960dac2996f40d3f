/*
 * Converts compiled System.Xml.Schema objects into the model's Schema, SchemaType and
 * SchemaElement tree. Each public overload compiles an XmlSchemaSet from a map of XSD texts, a URI
 * or raw XSD strings. It then passes all the schemas to one private import, which resets the
 * instance's fields, imports global types and root elements and finally adjusts choice
 * occurrences. Constructs the export cannot handle are flagged through SupportedByExport and,
 * outside built-in namespaces, a text in Messages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration.XmlSchemas {
	public class SchemaImporter {
		private List<XmlSchema> xmlSchemata;
		private Schema schema;
		/// <summary>
		/// Keyed by the compiled XmlSchemaType instance. An entry is added before the type's
		/// content is built, so a self-referencing type resolves to the half-built object instead
		/// of recursing forever, and a shared type becomes one SchemaType.
		/// </summary>
		private Dictionary<XmlSchemaType, SchemaType> importedTypes;
		private List<string> messages;

		/// <summary>
		/// The field is assigned only by an import and holds only that import's messages, so read
		/// this after ImportSchemata has run.
		/// </summary>
		public ReadOnlyList<string> Messages {
			get {
				return messages.ReadOnly();
			}
		}

		/// <summary>
		/// Prefixes the text with the type's qualified name when it has one, e.g. "Type
		/// 'urn:a:Order': Mixed content is not supported."; anonymous types get just "Type".
		/// </summary>
		private void AddMessage(XmlSchemaType xmlSchemaType, string message) {
			string subject = "Type";
			if (xmlSchemaType.QualifiedName != null && !xmlSchemaType.QualifiedName.IsEmpty) {
				subject += string.Format(" '{0}'", xmlSchemaType.QualifiedName);
			}
			messages.Add(string.Format("{0}: {1}", subject, message));
		}

		private static XmlReader CreateSafeReader(string contents) {
			var settings = new XmlReaderSettings {
				DtdProcessing = DtdProcessing.Parse,
				XmlResolver = null
			};
			return XmlReader.Create(new StringReader(contents), settings);
		}

		//
		// Import schemata
		//
		public Schema ImportSchemata(XmlSchemaMap schemaMap) {
			if (!schemaMap.ContainsKey("")) {
				// No main XSD specified in schemaMap: process empty schema instead.
				return ImportSchemata(new List<XmlSchema>());
			}

			// Create an XmlSchema from the main schema XSD
			var xmlSchema = XmlSchema.Read(CreateSafeReader(schemaMap[""]), null);

			// Compile the XmlSchema
			var schemaSet = new XmlSchemaSet();
			schemaSet.XmlResolver = new XmlSchemaMapResolver(schemaMap);
			schemaSet.Add(xmlSchema);
			schemaSet.Compile();

			var xmlSchemata = schemaSet.Schemas().Cast<XmlSchema>().ToList();
			return ImportSchemata(xmlSchemata);
		}

		//
		// Import schemata
		//
		public Schema ImportSchemata(Uri uri, XmlResolver resolver) {
			Validate.ArgumentNotNull(uri, "uri");

			var schemaSet = new XmlSchemaSet();
			schemaSet.XmlResolver = resolver;
			schemaSet.Add(null, uri.AbsoluteUri);
			schemaSet.Compile();
			var xmlSchemata = schemaSet.Schemas().Cast<XmlSchema>().ToList();
			return ImportSchemata(xmlSchemata);
		}

		/// <summary>
		/// Each string is read as its own XSD and all are compiled together in one set; with no
		/// resolver set, schemaLocation references are not loaded.
		/// </summary>
		public Schema ImportSchemata(IEnumerable<string> schemaContentss) {
			var schemaSet = new XmlSchemaSet();
			schemaSet.XmlResolver = null;
			foreach (var schemaContents in schemaContentss) {
				var schema = XmlSchema.Read(CreateSafeReader(schemaContents), null);
				schemaSet.Add(schema);
			}
			schemaSet.Compile();

			var xmlSchemata = schemaSet.Schemas().Cast<XmlSchema>().ToList();
			return ImportSchemata(xmlSchemata);
		}

		/// <summary>
		/// Every call replaces all import state, so the instance holds only the latest result;
		/// types and elements from every schema go into the same new Schema.
		/// </summary>
		private Schema ImportSchemata(List<XmlSchema> _xmlSchemata) {
			Validate.ListArgument(_xmlSchemata, "_xmlSchemata");
			Validate.Precondition(_xmlSchemata.All(s => s.IsCompiled), "All XmlSchema instances in xmlSchemata should be compiled.");

			//init
			xmlSchemata = _xmlSchemata;
			schema = new Schema();
			importedTypes = new Dictionary<XmlSchemaType, SchemaType>();
			messages = new List<string>();

			//import schemata
			foreach (var xmlSchema in xmlSchemata) {
				ImportSchema(xmlSchema);
			}

			//set minOccurs for choices
			SetMinOccurs();

			return schema;
		}

		/// <summary>
		/// Moves optionality from choice branches to the choice: for each Choice node with at least
		/// one child of MinOccurs 0, those children get 1 and the choice gets 0. E.g.
		/// choice(1..1){a(0..1), b(1..1)} becomes choice(0..1){a(1..1), b(1..1)}. It runs once,
		/// after all schemas are imported.
		/// </summary>
		private void SetMinOccurs() {
			IEnumerable<SchemaElement> elements = schema.CollectSchemaElements();
			foreach (SchemaElement element in elements) {
				if (element != null && element.ElementType == ElementType.Choice) {
					var elementsWithMinOccursZero = element.Children.Where(child => child.MinOccurs == 0);
					foreach (SchemaElement child in elementsWithMinOccursZero) {
						child.MinOccurs = 1;
						element.MinOccurs = 0;
					}
				}
			}
		}

		/// <summary>
		/// Only global types are added to schema.Types; anonymous types reached through elements
		/// are built and cached but not listed there.
		/// </summary>
		private void ImportSchema(XmlSchema xmlSchema) {
			//import types
			foreach (XmlSchemaType xmlType in xmlSchema.SchemaTypes.Values) {
				SchemaType schemaType = ImportXmlType(xmlType);
				schema.Types.Add(schemaType);
			}

			//import root elements
			foreach (XmlSchemaElement xmlElement in xmlSchema.Elements.Values) {
				SchemaElement schemaElement = ImportXmlElement(xmlElement);

				//bail out on non-supported elements.
				if (schemaElement == null) {
					// A root element with maxOccurs 0 ends the import of this schema, so root
					// elements after it in the collection are not added.
					return;
				}

				schema.Elements.Add(schemaElement);
			}
		}

		[CanBeNull]
		private SchemaElement ImportXmlElement(XmlSchemaElement xmlElement) {
			// maxOccurs 0 means the element can never appear, so no node is built and callers drop
			// it.
			if (xmlElement.MaxOccurs == (decimal)0) return null;
			// ElementSchemaType is filled in by compilation, hence the compiled-schema
			// precondition; bounds stay 1..1 here and are overwritten by ImportXmlParticle inside
			// a content model.
			var schemaElement = new SchemaElement(ElementType.Value, xmlElement.QualifiedName);
			schemaElement.Nillable = xmlElement.IsNillable;
			schemaElement.Type = ImportXmlType(xmlElement.ElementSchemaType);
			//read out MaxLength if type contains facet MaxLength
			MaxLengthSchemaFacet maxLengthFacet = schemaElement.Type.Facets.OfType<MaxLengthSchemaFacet>().FirstOrDefault();
			if (maxLengthFacet != null)
				schemaElement.MaxLength = maxLengthFacet.MaxLength;
			return schemaElement;
		}

		/// <summary>
		/// Handlers are tried in order and the first that accepts the type wins: SOAP array, simple
		/// type, xs:anyType, mixed content, then general complex content. Anything not simple is
		/// treated as XmlSchemaComplexType by the cast.
		/// </summary>
		private SchemaType ImportXmlType(XmlSchemaType xmlSchemaType) {
			if (importedTypes.ContainsKey(xmlSchemaType)) {
				return importedTypes[xmlSchemaType];
			}

			var schemaType = new SchemaType(schema);
			importedTypes.Add(xmlSchemaType, schemaType);

			schemaType.XmlQualifiedName = xmlSchemaType.QualifiedName;

			// SOAP-specific lists (which don't figure in an official schema).
			if (HandleSoapArray(xmlSchemaType, schemaType)) return schemaType;

			// Simple type (like string, int, float)
			if (HandleSimpleType(xmlSchemaType, schemaType)) return schemaType;

			var xmlComplexType = (XmlSchemaComplexType) xmlSchemaType;

			if (HandleAnyType(xmlComplexType, schemaType)) return schemaType;

			// Give a message for unsupported mixed schema types
			if (HandleMixedType(xmlComplexType)) return schemaType;

			HandleComplexType(xmlComplexType, schemaType);

			return schemaType;
		}

		private bool HandleSoapArray(XmlSchemaType xmlType, SchemaType targetSchemaType) {
			// When an item type is found, the type becomes a sequence holding one optional,
			// unbounded element named item of that item type.
			var soapArrayItemType = XmlSchemaUtil.FindSoapArrayItemType(xmlSchemata, xmlType);
			if (soapArrayItemType == null) {
				return false;
			}

			var element = new SchemaElement(ElementType.Value, new XmlQualifiedName("item")) {
				MinOccurs = 0,
				MaxOccurs = -1,
				Type = ImportXmlType(soapArrayItemType)
			};
				
			targetSchemaType.Group = new SchemaElement(ElementType.Sequence);
			targetSchemaType.Group.AddChildElement(element);
			return true;
		}

		private bool HandleSimpleType(XmlSchemaType xmlType, SchemaType targetSchemaType) {
			var xmlSimpleType = xmlType as XmlSchemaSimpleType;
			if (xmlSimpleType == null) {
				return false;
			}

			targetSchemaType.HasSimpleContent = true;
			// TypeCode of a compiled derived simple type is that of its built-in base, so a
			// restriction of xs:string maps like xs:string.
			targetSchemaType.SimpleType = XmlSchemaUtil.ToXmlPrimitiveType(xmlSimpleType.TypeCode);

			var simpleTypeRestriction = xmlSimpleType.Content as XmlSchemaSimpleTypeRestriction;
			if (simpleTypeRestriction == null) {
				return true;
			}

			var xmlMaxLengthFacet = simpleTypeRestriction.Facets.OfType<XmlSchemaMaxLengthFacet>().FirstOrDefault();
			if (xmlMaxLengthFacet == null) {
				return true;
			}

			var maxLengthFacet = new MaxLengthSchemaFacet();
			// Only a maxLength facet of this type's own restriction is read; a value that is not
			// an Int32 makes Int32.Parse throw and stops the import.
			maxLengthFacet.MaxLength = Int32.Parse(xmlMaxLengthFacet.Value);
			targetSchemaType.Facets.Add(maxLengthFacet);
			return true;
		}

		private bool HandleAnyType(XmlSchemaComplexType xmlComplexType, SchemaType targetSchemaType) {
			// QualifiedName.ToString() joins namespace and local name with a colon, so this
			// matches only the built-in xs:anyType, which becomes AnyType simple content marked
			// unsupported for export.
			if (xmlComplexType.QualifiedName.ToString() != "http://www.w3.org/2001/XMLSchema:anyType") {
				return false;
			}

			targetSchemaType.HasSimpleContent = true;
			targetSchemaType.SimpleType = XmlPrimitiveType.AnyType;
			targetSchemaType.SupportedByExport = false;
			return true;
		}

		/// <summary>
		/// Mixed types are accepted without building a group, attributes or base type; only types
		/// outside the XML Schema namespace produce a message.
		/// </summary>
		private bool HandleMixedType(XmlSchemaComplexType complexType) {
			if (complexType.ContentType != XmlSchemaContentType.Mixed) {
				return false;
			}

			if (complexType.QualifiedName.Namespace != "http://www.w3.org/2001/XMLSchema") {
				AddMessage(complexType, "Mixed content is not supported.");
			}
			return true;
		}

		private void HandleComplexType(XmlSchemaComplexType xmlComplexType, SchemaType targetSchemaType) {
			targetSchemaType.IsAbstract = xmlComplexType.IsAbstract;

			// A complex base other than xs:anyType is imported or taken from the cache and linked
			// with its derivation method; a simple base only shows through the TextOnly branch
			// below.
			XmlSchemaType baseXmlSchemaType = xmlComplexType.BaseXmlSchemaType;
			if (baseXmlSchemaType is XmlSchemaComplexType && baseXmlSchemaType.QualifiedName.ToString() != "http://www.w3.org/2001/XMLSchema:anyType") {
				targetSchemaType.BaseType = ImportXmlType(baseXmlSchemaType);
				targetSchemaType.DerivedBy = XmlSchemaUtil.GetDerivationMethod(xmlComplexType.DerivedBy);
			}

			// Collect attributes
			var xmlAttributes = new List<XmlSchemaAttribute>();
			Tuple<SchemaElement, bool> collectChildren = CollectChildren(xmlComplexType, xmlAttributes);
			bool supported = collectChildren.Item2;
			targetSchemaType.SupportedByExport = supported;
			targetSchemaType.Group = collectChildren.Item1;

			foreach (XmlSchemaAttribute xmlAttribute in xmlAttributes) {
				var attribute = new SchemaAttribute {
					XmlQualifiedName = xmlAttribute.QualifiedName,
					Type = xmlAttribute.AttributeSchemaType == null? XmlPrimitiveType.Unknown : XmlSchemaUtil.ToXmlPrimitiveType(xmlAttribute.AttributeSchemaType.TypeCode),
					Use = XmlSchemaUtil.GetUse(xmlAttribute.Use)
				};
				targetSchemaType.Attributes.Add(attribute);
			}

			if (xmlComplexType.ContentType == XmlSchemaContentType.TextOnly) {
				// Note: XmlComplexType.TypeCode represents the TypeCode of the <extension base=...>
				// element. That doesn't figure in attribute-only complex types. *sheesh*
				targetSchemaType.HasSimpleContent = true;
				targetSchemaType.SimpleType = XmlSchemaUtil.ToXmlPrimitiveType(xmlComplexType.TypeCode);
			}
		}

		/// <summary>
		/// A particle comes either from the content model's extension or restriction or from the
		/// type's own Particle; both at once throws. Attributes are gathered from the content model
		/// first, then from the type itself.
		/// </summary>
		private Tuple<SchemaElement, bool> CollectChildren(XmlSchemaComplexType xmlComplexType, List<XmlSchemaAttribute> xmlAttributes) {
			var supported = true;
			var contentModelMembers = GetContentModelMembers(xmlComplexType);
			XmlSchemaParticle xmlParticle = contentModelMembers.Item1;
			if (xmlParticle != null && xmlComplexType.Particle != null) {
				throw new InvalidOperationException("Found two particles for 1 type.");
			}

			SchemaElement complexTypeElement = null;
			if (xmlParticle != null) {
				Tuple<SchemaElement, bool> tuple1 = ImportXmlParticle(xmlParticle);
				complexTypeElement = tuple1.Item1;
				supported &= tuple1.Item2;
			}
			else if (xmlComplexType.Particle != null) {
				Tuple<SchemaElement, bool> importXmlParticle = ImportXmlParticle(xmlComplexType.Particle);
				complexTypeElement = importXmlParticle.Item1;
				supported &= importXmlParticle.Item2;
			}

			XmlSchemaObjectCollection attributes = contentModelMembers.Item2;
			if (attributes != null) {
				XmlSchemaUtil.CollectAttributes(xmlSchemata, attributes, xmlAttributes);
			}

			XmlSchemaUtil.CollectAttributes(xmlSchemata, xmlComplexType.Attributes, xmlAttributes);

			// Types in the XML Schema or SOAP encoding namespaces still get SupportedByExport
			// false when unsupported, but no message is recorded for them.
			bool unsupportedNamespace = xmlComplexType.QualifiedName.Namespace == "http://www.w3.org/2001/XMLSchema" || xmlComplexType.QualifiedName.Namespace == "http://schemas.xmlsoap.org/soap/encoding/";
			if (!supported && !unsupportedNamespace) {
				AddMessage(xmlComplexType, "Not supported in Domain-to-XML mappings.");
			}
			return Tuple.Create(complexTypeElement, supported);
		}

		private Tuple<XmlSchemaParticle, XmlSchemaObjectCollection> GetContentModelMembers(XmlSchemaComplexType xmlComplexType) {
			XmlSchemaContentModel contentModel = xmlComplexType.ContentModel;
			if (contentModel == null) {
				return Tuple.Create<XmlSchemaParticle, XmlSchemaObjectCollection>(null, null);
			}

			var simpleContentExtension = contentModel.Content as XmlSchemaSimpleContentExtension;
			if (simpleContentExtension != null) {
				return Tuple.Create<XmlSchemaParticle, XmlSchemaObjectCollection>(null, simpleContentExtension.Attributes);
			}

			var simpleContentRestriction = contentModel.Content as XmlSchemaSimpleContentRestriction;
			if (simpleContentRestriction != null) {
				return Tuple.Create<XmlSchemaParticle, XmlSchemaObjectCollection>(null, simpleContentRestriction.Attributes);
			}

			var complexContentExtension = contentModel.Content as XmlSchemaComplexContentExtension;
			if (complexContentExtension != null) {
				return Tuple.Create(complexContentExtension.Particle, complexContentExtension.Attributes);
			}

			var complexContentRestriction = contentModel.Content as XmlSchemaComplexContentRestriction;
			if (complexContentRestriction != null) {
				return Tuple.Create(complexContentRestriction.Particle, complexContentRestriction.Attributes);
			}

			return Tuple.Create<XmlSchemaParticle, XmlSchemaObjectCollection>(null, null);
		}

		/// <summary>
		/// Elements become Value nodes, a group reference is replaced by the referenced group's
		/// particle, and sequence, choice or all become group nodes; other particles give null and
		/// leave supported true.
		/// </summary>
		private Tuple<SchemaElement, bool> ImportXmlParticle(XmlSchemaParticle xmlParticle) {
			bool supported = true;
			SchemaElement schemaElement;
			if (xmlParticle is XmlSchemaElement) {
				schemaElement = ImportXmlElement((XmlSchemaElement)xmlParticle);
			}
			else if (xmlParticle is XmlSchemaGroupRef) {
				XmlSchemaGroupBase particle = ((XmlSchemaGroupRef)xmlParticle).Particle;
				Tuple<SchemaElement, bool> tuple = ImportXmlParticle(particle);
				schemaElement = tuple.Item1;
				supported &= tuple.Item2;
			}
			else if (xmlParticle is XmlSchemaGroupBase) {
				Tuple<SchemaElement, bool> tuple1 = ImportXmlGroupBase(xmlParticle);
				schemaElement = tuple1.Item1;
				supported &= tuple1.Item2;
			}
			else {
				schemaElement = null;
			}

			// The particle's own bounds replace the defaults, e.g. minOccurs="0"
			// maxOccurs="unbounded" gives 0 and -1; for a group reference, the reference's bounds
			// replace the referenced group's.
			if (schemaElement != null) {
				schemaElement.SetMaxOccurs(xmlParticle.MaxOccurs);
				schemaElement.SetMinOccurs(xmlParticle.MinOccurs);
			}
			return Tuple.Create(schemaElement, supported);
		}

		/// <summary>
		/// Null children are dropped before the group rules run, and any unsupported child makes
		/// the group unsupported. A choice passes only when each branch is a plain element with
		/// both bounds at most 1, so choice{a(0..1), b(1..1)} passes but one holding
		/// a(1..unbounded) or a nested sequence fails; a sequence must itself occur exactly once;
		/// all never passes.
		/// </summary>
		private Tuple<SchemaElement, bool> ImportXmlGroupBase(XmlSchemaParticle xmlParticle) {
			bool supported = true;
			var children = new List<SchemaElement>();
			var items = ((XmlSchemaGroupBase)xmlParticle).Items.Cast<XmlSchemaParticle>().ToList();
			foreach (XmlSchemaParticle item in items) {
				Tuple<SchemaElement, bool> tuple = ImportXmlParticle(item);
				if (tuple.Item1 != null) {
					children.Add(tuple.Item1);
				}
				supported &= tuple.Item2;
			}

			SchemaElement element;
			if (xmlParticle is XmlSchemaChoice) {
				supported &= children.All(p => p != null && p.ElementType == ElementType.Value && p.MinOccurs <= 1 && p.MaxOccurs != -1 && p.MaxOccurs <= 1);
				element = new SchemaElement(ElementType.Choice);
			}
			else if (xmlParticle is XmlSchemaSequence) {
				supported &= (xmlParticle.MinOccurs == 1 && xmlParticle.MaxOccurs == 1);
				element = new SchemaElement(ElementType.Sequence);
			}
			else if (xmlParticle is XmlSchemaAll) {
				supported = false; //no support for 'all' compositors
				element = new SchemaElement(ElementType.All);
			}
			else {
				throw new InvalidOperationException();
			}

			element.Children.AddRange(children);

			return Tuple.Create(element, supported);
		}
	}
}
