/*
 * Compiles XML schema text into an XmlSchemaSet and walks the compiled schemas to build a Schema
 * model of named types and top-level elements. The three public ImportSchemas overloads differ
 * only in where the schema text comes from: the root entry of a schema map, a URI, or a list of
 * entries. Each one compiles the set and then hands the schemas to the internal overload, which
 * resets the per-call fields. ImportXmlType records each XmlSchemaType in importedTypes before
 * descending into it. It then tries SOAP array, simple type, anyType, mixed content and general
 * complex type handling, in that order. Constructs that are not supported get an ErrorMessage or
 * WarningMessage on the model and a line in messages, which callers read through Messages.
 */
namespace Zenranix.Modeler.Integration
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Xml;
	using System.Xml.Schema;
	using Zenranix.Common;
	using Zenranix.Modeler.Utility;

	/// <summary>
	/// Imports XML schemas in order to extract elements modeled by the schemas.
	/// </summary>
	public class SchemaImporter
	{
		/// <summary>
		/// ImportExpectedContentTypesAttribute compares a particle's unhandled attributes against
		/// these two qualified names, and the first match is copied to the element's
		/// ExpectedContentTypes.
		/// </summary>
		private static readonly IList<string> expectedContentTypesQNames = new[]
		{
			"http://schemas.xmlsoap.org/2003/04/xmime:expectedContentTypes",
			"http://www.w3.org/2005/05/xmlmime:expectedContentTypes"
		};

		// Fields cleared when ImportSchemas is called.
		private List<XmlSchema> xmlSchemas;
		/// <summary>
		/// TargetNamespace is filled in from the first processed schema whose target namespace is
		/// not empty, and stays fixed for the rest of the import.
		/// </summary>
		private Schema schema;
		/// <summary>
		/// The key is the XmlSchemaType object itself. A type is added here before its content is
		/// processed, so a type that refers back to itself gets the same partly built SchemaType
		/// instead of recursing without end.
		/// </summary>
		private Dictionary<XmlSchemaType, ISchemaType> importedTypes;
		/// <summary>
		/// The internal ImportSchemas overload replaces this with a new list, so Messages only
		/// holds the messages from the most recent import on this instance.
		/// </summary>
		private List<string> messages;

		/// <summary>
		/// Gets messages from the last ImportSchemas call.
		/// </summary>
		public ReadOnlyList<string> Messages => EnumerableUtil.ReadOnly(messages);

		/// <summary>
		/// Imports the contents of the Zenranix XML schema map.
		/// </summary>
		/// <param name="schemaMap">The schema map.</param>
		/// <returns>The imported schema.</returns>
		public Schema ImportSchemas(MxXmlSchemaMap schemaMap)
		{
			// If there's no root location return default schema.
			if (!schemaMap.ContainsLocation(MxXmlSchemaMap.ROOT_KEY))
			{
				// When there is no root entry, nothing is compiled and the empty list goes
				// straight to the internal overload.
				return this.ImportSchemas(new List<XmlSchema>());
			}

			string rootContents = schemaMap.GetContents(MxXmlSchemaMap.ROOT_KEY);
			// The resolver is given the same schema map, so any locations the root contents
			// reference are looked up through it.
			XmlSchemaSet newSchemaSet = new XmlSchemaSet { XmlResolver = new XmlSchemaMapResolver(schemaMap) };
			newSchemaSet.AddIgnoreDtd(null, rootContents, MxXmlSchemaMap.ROOT_KEY);
			newSchemaSet.AddStandardXmlNamespaces();
			// Compile must run before Schemas() is read, because the internal overload requires
			// every schema to be compiled. Compiled types are also what fill in ElementSchemaType,
			// BaseXmlSchemaType and ContentType, which the import reads.
			newSchemaSet.Compile();
			// Schemas whose Id appears in StandardXmlNamespaces.Ids are later skipped in
			// ImportSchema.
			var newXmlSchemas = newSchemaSet.Schemas().Cast<XmlSchema>().ToList();
			return ImportSchemas(newXmlSchemas);
		}

		/// <summary>
		/// Imports the schemas at the given URI.
		/// </summary>
		/// <param name="uri">The URI.</param>
		/// <param name="resolver">The XML resolver, if any.</param>
		/// <param name="uriValidator">The URI validator to use to validate imported schema URLs.</param>
		/// <returns>The imported schema.</returns>
		public Schema ImportSchemas(Uri uri, XmlResolver resolver, IUriValidator uriValidator)
		{
			// Only uri is checked here; resolver and uriValidator are passed on exactly as given.
			Validate.ArgumentNotNull(uri, "uri");
			XmlSchemaSet newSchemaSet = new XmlSchemaSet { XmlResolver = resolver };
			newSchemaSet.AddIgnoreDtd(null, uri, resolver, uriValidator);
			newSchemaSet.AddStandardXmlNamespaces();
			newSchemaSet.Compile();
			var newXmlSchemas = newSchemaSet.Schemas().Cast<XmlSchema>().ToList();
			return ImportSchemas(newXmlSchemas);
		}

		/// <summary>
		/// Imports the provided schemas.
		/// </summary>
		/// <param name="entries">Schemas to import.</param>
		/// <param name="rootLocation">The root location of schemas to import.</param>
		/// <returns>The imported schema.</returns>
		public Schema ImportSchemas(IEnumerable<MxXmlSchemaEntry> entries, string rootLocation)
		{
			// Every entry is stored by location. XmlAbsoluteSchemaMapResolver matches the full
			// absolute URI string against these locations and returns null when nothing matches.
			var resolver = new MxXmlSchemaMap();

			var entryList = entries.ToList();
			entryList.ForEach(entry => resolver.Add(entry.TargetNamespace, entry.Location, entry.Contents));
			var newSchemaSet = new XmlSchemaSet { XmlResolver = new XmlAbsoluteSchemaMapResolver(resolver) };

			// Only the first entry may fall back to rootLocation. For example, with two entries
			// that both have an empty Location, the first is added under rootLocation and the
			// second keeps its empty location.
			bool isRoot = true;
			foreach (var entry in entryList)
			{
				// An empty target namespace is passed as null so the schema set takes the
				// namespace declared in the contents.
				var targetNamespace = string.IsNullOrEmpty(entry.TargetNamespace) ? null : entry.TargetNamespace;
				var location = isRoot && string.IsNullOrEmpty(entry.Location) ? rootLocation : entry.Location;
				isRoot = false;

				newSchemaSet.AddIgnoreDtd(targetNamespace, entry.Contents, location);
			}

			// Compilation comes after every entry has been added, so references between entries
			// can be resolved.
			newSchemaSet.AddStandardXmlNamespaces();
			newSchemaSet.Compile();
			var newXmlSchemas = newSchemaSet.Schemas().Cast<XmlSchema>().ToList();
			return ImportSchemas(newXmlSchemas);
		}

		/// <summary>
		/// Requires a list of compiled schemas. It replaces all four fields, so calls on one
		/// instance share and overwrite the same state, and the returned Schema is the object held
		/// in the schema field.
		/// </summary>
		internal Schema ImportSchemas(List<XmlSchema> newXmlSchemas)
		{
			Validate.ListArgument(newXmlSchemas, "newXmlSchemas");
			Validate.Precondition(newXmlSchemas.All(s => s.IsCompiled), "All XmlSchema instances in xmlSchemas should be compiled.");

			this.xmlSchemas = newXmlSchemas;

			this.schema = new Schema();
			this.importedTypes = new Dictionary<XmlSchemaType, ISchemaType>();
			this.messages = new List<string>();

			// The list order decides which schema supplies TargetNamespace and the order of
			// SchemaTypes and SchemaElements.
			foreach (XmlSchema xmlSchema in this.xmlSchemas)
			{
				this.ImportSchema(xmlSchema);
			}

			return this.schema;
		}

		private void ImportSchema(XmlSchema xmlSchema)
		{
			// Skip already processed standard namespaces schemas (e.g. xml)
			if (StandardXmlNamespaces.Ids.Contains(xmlSchema.Id))
			{
				return;
			}

			// For example, if the schemas have target namespaces null and then "urn:a", the first
			// leaves this empty and the second sets it to "urn:a".
			if (string.IsNullOrEmpty(this.schema.TargetNamespace))
			{
				this.schema.TargetNamespace = xmlSchema.TargetNamespace;
			}

			// Each global type goes through ImportXmlType. A type already imported as an element's
			// type or a base type comes back from importedTypes as the same instance.
			this.schema.SchemaTypes.AddRange(xmlSchema.SchemaTypes.Values.Cast<XmlSchemaType>().Select(this.ImportXmlType));
			// Elements declared with maxOccurs 0 come back as null and are filtered out here.
			this.schema.SchemaElements.AddRange(
				xmlSchema.Elements.Values.Cast<XmlSchemaElement>().Select(this.ImportXmlElement).Where(i => i != null));
		}

		/// <summary>
		/// The XmlSchemaElement is passed down so that support messages about an anonymous type can
		/// name its element.
		/// </summary>
		private ISchemaElement ImportXmlElement(XmlSchemaElement xmlElement)
		{
			// silently ignore elements with maxOccurs = 0
			if (xmlElement.MaxOccurs == decimal.Zero)
			{
				return null;
			}

			// XmlQualifiedName.ToString gives "namespace:name", or just "name" when the namespace
			// is empty. For example, element order in urn:a is named "urn:a:order".
			string name = xmlElement.QualifiedName.ToString();

			return new SchemaElement(this.schema, ElementType.Value, name)
					{
						Nillable = xmlElement.IsNillable,
						SchemaType = this.ImportXmlType(xmlElement.ElementSchemaType, xmlElement)
					};
		}

		private ISchemaType ImportXmlType(XmlSchemaType xmlSchemaType)
		{
			return this.ImportXmlType(xmlSchemaType, null);
		}

		/// <summary>
		/// Returns the memoized type when there is one. Otherwise it registers a new SchemaType and
		/// lets the first matching handler fill it in.
		/// </summary>
		private ISchemaType ImportXmlType(XmlSchemaType xmlSchemaType, XmlSchemaElement xmlElement)
		{
			if (this.importedTypes.ContainsKey(xmlSchemaType))
			{
				return this.importedTypes[xmlSchemaType];
			}

			// Anonymous types have an empty qualified name.
			var schemaType = new SchemaType(this.schema, xmlSchemaType.QualifiedName.ToString());
			// Registering the type before the handlers run is what ends recursion for types that
			// contain elements of their own type.
			this.importedTypes.Add(xmlSchemaType, schemaType);

			if (this.HandleSoapArray(xmlSchemaType, xmlElement, schemaType))
			{
				return schemaType;
			}
			if (HandleSimpleType(xmlSchemaType, schemaType))
			{
				return schemaType;
			}

			// This cast is reached only after HandleSimpleType has returned false. XmlSchemaType's
			// other subclass in System.Xml.Schema is XmlSchemaComplexType.
			var xmlComplexType = (XmlSchemaComplexType)xmlSchemaType;

			if (HandleAnyType(xmlComplexType, schemaType))
			{
				return schemaType;
			}
			// A mixed type returns here, so its particles and attributes are never imported.
			if (this.HandleMixedType(xmlComplexType, xmlElement, schemaType))
			{
				return schemaType;
			}

			// nonmixed complexType
			this.HandleComplexType(xmlComplexType, xmlElement, schemaType);
			return schemaType;
		}

		/// <summary>
		/// List.Exists stops at the first item for which the predicate returns true. Because the
		/// lambda always returns true, only the first array item found is used, and the method
		/// returns true whenever at least one is found.
		/// </summary>
		private bool HandleSoapArray(XmlSchemaType xmlSchemaType, XmlSchemaElement xmlElement, ISchemaType schemaType)
		{
			return XmlSchemaUtil.FindSoapArrayItemType(this.xmlSchemas, xmlSchemaType).Exists(soapArrayItem =>
				 {
						var singleArray = soapArrayItem as SingleDimensionalSoapArray;
						if (singleArray != null)
						{
							// A MaxOccurs of -1 stands for unbounded, which is the same value the
							// Choice check in ImportXmlGroupBase tests for.
							var item = new SchemaElement(schema, ElementType.Value, "item")
										{
											MinOccurs = 0,
											MaxOccurs = -1,
											SchemaType = ImportXmlType(singleArray.xmlSchemaType)
										};

							// The array type's content becomes a sequence holding one optional,
							// unbounded "item" element of the array's item type.
							schemaType.SchemaElement = new SchemaElement(schema, ElementType.Sequence);
							schemaType.SchemaElement.AddChildElement(item);
						}
						else if (soapArrayItem is MultiDimensionalSoapArray)
						{
							// Multi-dimensional SOAP array is currently not supported.
							schemaType.ErrorMessage = "Multi-dimensional SOAP Array is not supported.";
							// A multi-dimensional array gets only an error message and is left
							// with no SchemaElement.
							this.AddSupportMessage(xmlSchemaType, xmlElement, schemaType.ErrorMessage);
						}
						return true;
					});
		}

		/// <summary>
		/// Returns false for complex types so the dispatcher moves on. For simple types it sets the
		/// primitive type and copies at most the first facet of each of three kinds; other facet
		/// kinds are not recorded.
		/// </summary>
		private static bool HandleSimpleType(XmlSchemaType xmlType, ISchemaType schemaType)
		{
			var xmlSimpleType = xmlType as XmlSchemaSimpleType;

			if (xmlSimpleType == null)
			{
				return false;
			}

			schemaType.HasSimpleContent = true;
			schemaType.SimpleType = XmlSchemaUtil.ToPrimitiveType(xmlSimpleType.TypeCode);

			var restriction = xmlSimpleType.Content as XmlSchemaSimpleTypeRestriction;
			// List and union content, and restrictions without facets, stop here with only the
			// primitive type set.
			if (restriction == null || restriction.Facets.Count == 0)
			{
				return true;
			}

			var maxLengthFacet = restriction.Facets.OfType<XmlSchemaMaxLengthFacet>().FirstOrDefault();
			if (maxLengthFacet != null)
			{
				var theFacet = new MaxLengthSchemaFacet(maxLengthFacet);
				schemaType.Facets.Add(theFacet);
			}
			var fractionDigitsFacet = restriction.Facets.OfType<XmlSchemaFractionDigitsFacet>().FirstOrDefault();
			if (fractionDigitsFacet != null)
			{
				var theFacet = new FractionDigitsSchemaFacet(fractionDigitsFacet);
				schemaType.Facets.Add(theFacet);
			}
			var totalDigitsFacet = restriction.Facets.OfType<XmlSchemaTotalDigitsFacet>().FirstOrDefault();
			if (totalDigitsFacet != null)
			{
				var theFacet = new TotalDigitsSchemaFacet(totalDigitsFacet);
				schemaType.Facets.Add(theFacet);
			}
			return true;
		}

		/// <summary>
		/// AddSupportMessage uses this check so that types in standard namespaces never produce
		/// messages.
		/// </summary>
		private static bool HasStandardNamespace(XmlSchemaType xmlSchemaType)
		{
			return StandardXmlNamespaces.Namespaces.Contains(xmlSchemaType.QualifiedName.Namespace);
		}

		/// <summary>
		/// Matches anyType by comparing its "namespace:name" string. The type carries the error
		/// message, but nothing is added to messages here.
		/// </summary>
		private static bool HandleAnyType(XmlSchemaType xmlComplexType, ISchemaType schemaType)
		{
			if (xmlComplexType.QualifiedName.ToString() != "http://www.w3.org/2001/XMLSchema:anyType")
			{
				return false;
			}
			schemaType.HasSimpleContent = true;
			schemaType.SimpleType = PrimitiveType.AnyType;
			schemaType.ErrorMessage = "'Any' element is not supported.";
			return true;
		}

		/// <summary>
		/// Mixed types in the XML Schema namespace pass without an error. Every mixed type still
		/// returns true, which ends the dispatch.
		/// </summary>
		private bool HandleMixedType(XmlSchemaComplexType xmlComplexType, XmlSchemaElement xmlElement, ISchemaType schemaType)
		{
			if (xmlComplexType.ContentType != XmlSchemaContentType.Mixed)
			{
				return false;
			}
			if (xmlComplexType.QualifiedName.Namespace != StandardXmlNamespaces.XmlSchema)
			{
				schemaType.ErrorMessage = "'Mixed' content is not supported.";
				this.AddSupportMessage(xmlComplexType, xmlElement, schemaType.ErrorMessage);
			}
			return true;
		}

		private void HandleComplexType(XmlSchemaComplexType xmlComplexType, XmlSchemaElement xmlElement, ISchemaType schemaType)
		{
			schemaType.IsAbstract = xmlComplexType.IsAbstract;

			XmlSchemaType xmlBaseType = xmlComplexType.BaseXmlSchemaType;
			// Only complex base types other than anyType become BaseType. For example, if type B
			// extends complex type A, BaseType is A and DerivedBy comes from the extension method.
			// A simple base shows up through the TextOnly branch below.
			if (xmlBaseType is XmlSchemaComplexType && xmlBaseType.QualifiedName.ToString() != "http://www.w3.org/2001/XMLSchema:anyType")
			{
				schemaType.BaseType = this.ImportXmlType(xmlBaseType);
				schemaType.DerivedBy = XmlSchemaUtil.GetDerivationMethod(xmlComplexType.DerivedBy);
			}

			var xmlAttributes = new List<XmlSchemaAttribute>();
			// CollectComplexTypeChildren fills xmlAttributes as a side effect while it builds the
			// child element tree.
			var rootElement = this.CollectComplexTypeChildren(xmlComplexType, xmlElement, schemaType, xmlAttributes);

			schemaType.SchemaElement = rootElement;

			// Attributes are processed after SchemaElement is set, because ProcessSchemaAttributes
			// checks their names against SchemaElement's children.
			this.ProcessSchemaAttributes(xmlComplexType, xmlElement, schemaType, xmlAttributes);

			if (xmlComplexType.AnyAttribute != null)
			{
				this.AddSupportMessage(xmlComplexType, xmlElement, "'AnyAttribute' is not supported.");
				// An anyAttribute is represented by an optional string attribute named
				// "(anyAttribute)" that carries the same error text.
				var newAttribute = new SchemaAttribute(this.schema, "(anyAttribute)")
									{
										Type = PrimitiveType.String,
										Use = SchemaAttributeUse.Optional,
										ErrorMessage = "'AnyAttribute' is not supported."
									};
				schemaType.Attributes.Add(newAttribute);
			}

			// TextOnly content, such as a complex type with simple content, also gets a primitive
			// type taken from the compiled type's TypeCode.
			if (xmlComplexType.ContentType == XmlSchemaContentType.TextOnly)
			{
				schemaType.HasSimpleContent = true;
				schemaType.SimpleType = XmlSchemaUtil.ToPrimitiveType(xmlComplexType.TypeCode);
			}
		}

		private void ProcessSchemaAttributes(XmlSchemaComplexType xmlComplexType, XmlSchemaElement xmlElement, ISchemaType schemaType, IEnumerable<XmlSchemaAttribute> attributes)
		{
			// When there is no SchemaElement, this is null and the name clash check is skipped.
			var schemaTypeChildren = schemaType.SchemaElement?.Children;
			foreach (var xmlAttribute in attributes)
			{
				// Process possible restrictions
				XmlSchemaFractionDigitsFacet fractionDigits = null;
				XmlSchemaTotalDigitsFacet totalDigits = null;
				XmlSchemaMaxLengthFacet maxLength = null;
				// Facets are read only when the attribute's type is a simple type restriction, and
				// only the first facet of each kind is kept.
				XmlSchemaSimpleTypeRestriction simpleTypeRestriction = xmlAttribute.AttributeSchemaType?.Content as XmlSchemaSimpleTypeRestriction;
				if (simpleTypeRestriction != null)
				{
					fractionDigits = simpleTypeRestriction.Facets.OfType<XmlSchemaFractionDigitsFacet>().FirstOrDefault();
					totalDigits = simpleTypeRestriction.Facets.OfType<XmlSchemaTotalDigitsFacet>().FirstOrDefault();
					maxLength = simpleTypeRestriction.Facets.OfType<XmlSchemaMaxLengthFacet>().FirstOrDefault();
				}
				var newAttribute = new SchemaAttribute(this.schema, xmlAttribute.QualifiedName.ToString())
				{
					Type = xmlAttribute.AttributeSchemaType == null ? PrimitiveType.Unknown : XmlSchemaUtil.ToPrimitiveType(xmlAttribute.AttributeSchemaType.TypeCode),
					Use = XmlSchemaUtil.GetUse(xmlAttribute.Use),
					FractionDigits = fractionDigits == null ? null : new FractionDigitsSchemaFacet(fractionDigits),
					TotalDigits = totalDigits == null ? null : new TotalDigitsSchemaFacet(totalDigits),
					MaxLength = maxLength == null ? null : new MaxLengthSchemaFacet(maxLength)
				};

				// Prevent from adding an attribute which name is the same as a child element's name
				var nameEqualElement = schemaTypeChildren?.FirstOrDefault(e => e.XmlQualifiedName == newAttribute.XmlQualifiedName);

				// Only direct children of the root content element are compared, and only the
				// first child with the same name is used. The clashing attribute is still added,
				// both sides get an error, and one support message is recorded.
				if (nameEqualElement != null)
				{
					newAttribute.ErrorMessage = $"Attribute '{newAttribute.XmlQualifiedName}' which has the same name as the element '{nameEqualElement.XmlQualifiedName}' is not supported.";
					nameEqualElement.ErrorMessage = $"Element '{nameEqualElement.XmlQualifiedName}' which has the same name as the attribute '{newAttribute.XmlQualifiedName}' is not supported.";
					this.AddSupportMessage(xmlComplexType, xmlElement, nameEqualElement.ErrorMessage);
				}

				// Add attribute
				schemaType.Attributes.Add(newAttribute);
			}
		}

		/// <summary>
		/// Collects complex type children from complex type definition xmlComplexType and all its base types (if complex)
		/// using base type rules. Overriding complex type has precedence over the root type.
		/// </summary>
		/// <param name="xmlComplexType">The XML complex type.</param>
		/// <param name="xmlElement">The XML element.</param>
		/// <param name="schemaType">The schema type on which to operate.</param>
		/// <param name="xmlAttributes">The xml attributes.</param>
		/// <returns>The child element if created, <c>null</c> otherwise.</returns>
		private ISchemaElement CollectComplexTypeChildren(XmlSchemaComplexType xmlComplexType, XmlSchemaElement xmlElement, ISchemaType schemaType, List<XmlSchemaAttribute> xmlAttributes)
		{
			// The particle and attributes come either from the content model, for types built by
			// extension or restriction, or from the type's own Particle and Attributes.
			var contentModelMember = this.GetContentModelMembers(xmlComplexType);
			XmlSchemaParticle xmlParticle = contentModelMember.Item1;
			if (xmlParticle != null && xmlComplexType.Particle != null)
			{
				// This is probably not possible, but just in case:
				throw new InvalidOperationException("Found two particles for 1 type.");
			}

			ISchemaElement childElement = null;
			if (xmlParticle != null)
			{
				childElement = this.ImportXmlParticle(xmlComplexType, xmlElement, schemaType, xmlParticle);
			}
			else if (xmlComplexType.Particle != null)
			{
				childElement = this.ImportXmlParticle(xmlComplexType, xmlElement, schemaType, xmlComplexType.Particle);
			}

			// Content model attributes are appended first, then the type's own attributes, both
			// into the same list.
			XmlSchemaObjectCollection xmlAttributeCollection = contentModelMember.Item2;
			if (xmlAttributeCollection != null)
			{
				XmlSchemaUtil.CollectAttributes(this.xmlSchemas, xmlAttributeCollection, xmlAttributes);
			}

			XmlSchemaUtil.CollectAttributes(this.xmlSchemas, xmlComplexType.Attributes, xmlAttributes);

			return childElement;
		}

		/// <summary>
		/// Builds messages like "Type 'urn:a:Order': 'Mixed' content is not supported.". An
		/// anonymous type falls back to "Type of element 'urn:a:order': ...", and with neither a
		/// name nor an element the message is "Type: ...".
		/// </summary>
		private void AddSupportMessage(XmlSchemaType xmlSchemaType, XmlSchemaElement xmlElement, string message)
		{
			// Anonymous types have an empty namespace, which is not in
			// StandardXmlNamespaces.Namespaces, so they are never suppressed here.
			if (HasStandardNamespace(xmlSchemaType))
			{
				return;
			}

			string fullMessage = "Type";
			if (xmlSchemaType.QualifiedName != null && !xmlSchemaType.QualifiedName.IsEmpty)
			{
				fullMessage += $" '{xmlSchemaType.QualifiedName}'";
			}
			else if (xmlElement != null)
			{
				fullMessage += $" of element '{xmlElement.QualifiedName}'";
			}
			fullMessage += ": " + message;

			this.messages.Add(fullMessage);
		}

		/// <summary>
		/// Gets the content model members, which may exist for 'complex' types restricting or extending 'simple' base types as described in 3.4.2 part 1.
		/// In these cases, the type has a complex type definition, but has the particle from its base type.
		/// </summary>
		/// <param name="xmlComplexType">The complex type.</param>
		/// <returns>The type's content model members.</returns>
		private Tuple<XmlSchemaParticle, XmlSchemaObjectCollection> GetContentModelMembers(XmlSchemaComplexType xmlComplexType)
		{
			// Simple content yields only attributes, complex content yields a particle and
			// attributes, and anything else yields two nulls.
			XmlSchemaContentModel contentModel = xmlComplexType.ContentModel;
			if (contentModel == null)
			{
				return Tuple.Create<XmlSchemaParticle, XmlSchemaObjectCollection>(null, null);
			}

			var simpleExtension = contentModel.Content as XmlSchemaSimpleContentExtension;
			if (simpleExtension != null)
			{
				return Tuple.Create<XmlSchemaParticle, XmlSchemaObjectCollection>(null, simpleExtension.Attributes);
			}

			var simpleRestriction = contentModel.Content as XmlSchemaSimpleContentRestriction;
			if (simpleRestriction != null)
			{
				return Tuple.Create<XmlSchemaParticle, XmlSchemaObjectCollection>(null, simpleRestriction.Attributes);
			}

			var complexExtension = contentModel.Content as XmlSchemaComplexContentExtension;
			if (complexExtension != null)
			{
				return Tuple.Create(complexExtension.Particle, complexExtension.Attributes);
			}

			var complexRestriction = contentModel.Content as XmlSchemaComplexContentRestriction;
			if (complexRestriction != null)
			{
				return Tuple.Create(complexRestriction.Particle, complexRestriction.Attributes);
			}

			return Tuple.Create<XmlSchemaParticle, XmlSchemaObjectCollection>(null, null);
		}

		/// <summary>
		/// Dispatches by particle kind and then copies the particle's occurrence bounds onto the
		/// result. For a group reference, the inner call sets the group particle's bounds first and
		/// this call overwrites them afterwards, so the reference's bounds win.
		/// </summary>
		private ISchemaElement ImportXmlParticle(XmlSchemaComplexType xmlComplexType, XmlSchemaElement xmlElement, ISchemaType schemaType, XmlSchemaParticle xmlParticle)
		{
			ISchemaElement childElement = null;
			var childXmlElement = xmlParticle as XmlSchemaElement;
			if (childXmlElement != null)
			{
				childElement = this.ImportXmlElement(childXmlElement);
			}
			else
			{
				var xmlGroupRef = xmlParticle as XmlSchemaGroupRef;
				if (xmlGroupRef != null)
				{
					childElement = this.ImportXmlParticle(xmlComplexType, xmlElement, schemaType, xmlGroupRef.Particle);
				}
				else if (xmlParticle is XmlSchemaGroupBase)
				{
					childElement = this.ImportXmlGroupBase(xmlComplexType, xmlElement, schemaType, xmlParticle);
				}
				else if (xmlParticle is XmlSchemaAny)
				{
					childElement = this.ImportXmlAnyParticle(xmlComplexType, xmlElement, xmlParticle);
				}
			}

			// The result is null for elements or any particles with maxOccurs 0, and for particle
			// kinds not handled above.
			if (childElement == null)
			{
				return null;
			}
			childElement.SetMaxOccurs(xmlParticle.MaxOccurs);
			childElement.SetMinOccurs(xmlParticle.MinOccurs);

			// UnhandledAttributes is null when the particle has no attributes outside the schema
			// namespace.
			if (xmlParticle.UnhandledAttributes != null)
			{
				ImportExpectedContentTypesAttribute(xmlParticle, childElement);
			}

			return childElement;
		}

		private static void ImportExpectedContentTypesAttribute(XmlSchemaParticle xmlParticle, ISchemaElement element)
		{
			// Builds a qualified name from each attribute's namespace URI and local name and keeps
			// the first attribute whose name is in expectedContentTypesQNames.
			var expectedContentTypes = xmlParticle.UnhandledAttributes
				.FirstOrDefault(p => expectedContentTypesQNames.Contains(new QName(p.NamespaceURI, XmlSchemaUtil.GetLocalName(p.Name)).ToString()));
			if (expectedContentTypes != null && expectedContentTypes.Value != null)
			{
				element.ExpectedContentTypes = expectedContentTypes.Value;
			}
		}

		/// <summary>
		/// Each any particle gets its own "(any)" element with a new anyType that is not memoized.
		/// Unlike HandleAnyType, this sets String as the simple type and records a support message.
		/// </summary>
		private ISchemaElement ImportXmlAnyParticle(XmlSchemaComplexType xmlComplexType, XmlSchemaElement xmlElement, XmlSchemaParticle xmlParticle)
		{
			if (xmlParticle.MaxOccurs == decimal.Zero)
			{
				return null;
			}

			var schemaElement = new SchemaElement(this.schema, ElementType.Value, "(any)");

			var anyType = new SchemaType(this.schema, "http://www.w3.org/2001/XMLSchema:anyType")
			{
				ErrorMessage = "'Any' element is not supported.",
				SimpleType = PrimitiveType.String
			};
			schemaElement.SchemaType = anyType;

			this.AddSupportMessage(xmlComplexType, xmlElement, anyType.ErrorMessage);

			return schemaElement;
		}

		private ISchemaElement ImportXmlGroupBase(XmlSchemaComplexType xmlComplexType, XmlSchemaElement xmlElement, ISchemaType schemaType, XmlSchemaParticle xmlParticle)
		{
			var childElements = new List<ISchemaElement>();
			foreach (XmlSchemaParticle nestedXmlParticle in ((XmlSchemaGroupBase)xmlParticle).Items.Cast<XmlSchemaParticle>().ToList())
			{
				// Setting MinOccurs writes into the compiled particle object itself, so the
				// XmlSchema instances held in xmlSchemas keep the changed value.
				if (xmlParticle is XmlSchemaAll && xmlParticle.MinOccurs == 0)
				{
					// Special case: an optional 'All' group makes each of its child elements optional.
					nestedXmlParticle.MinOccurs = xmlParticle.MinOccurs;
				}

				ISchemaElement nestedElement = this.ImportXmlParticle(xmlComplexType, xmlElement, schemaType, nestedXmlParticle);
				if (nestedElement != null)
				{
					childElements.Add(nestedElement);
				}
			}

			ISchemaElement schemaElement;
			if (xmlParticle is XmlSchemaChoice)
			{
				// The warning is set when any option is not a single plain Value element. For
				// example, an option that is a nested sequence, or an element with maxOccurs 3 or
				// -1 (unbounded), triggers it.
				if (childElements.Any(p => p == null || p.ElementType != ElementType.Value || p.MinOccurs > 1 || p.MaxOccurs > 1 || p.MaxOccurs == -1))
				{
					schemaType.WarningMessage = "This 'Choice' element is not supported in export mappings.";
				}
				schemaElement = new SchemaElement(this.schema, ElementType.Choice);
			}
			else if (xmlParticle is XmlSchemaSequence)
			{
				// The warning fires when a sequence's bounds are anything other than exactly 1..1,
				// such as minOccurs 0 or maxOccurs 5.
				if (xmlParticle.MinOccurs != 1 || xmlParticle.MaxOccurs != 1)
				{
					schemaType.WarningMessage = "This sequence element is nested and optional. This is only partially supported in import mappings and not at all in export mappings.";
				}
				schemaElement = new SchemaElement(this.schema, ElementType.Sequence);
			}
			else if (xmlParticle is XmlSchemaAll)
			{
				schemaElement = new SchemaElement(this.schema, ElementType.All);
			}
			else
			{
				// XmlSchemaGroupBase has three subclasses in System.Xml.Schema, and all of them
				// are handled above.
				throw new InvalidOperationException();
			}

			schemaElement.Children.AddRange(childElements);

			// The warning is reported with the same type or element context as the other support
			// messages.
			if (!string.IsNullOrEmpty(schemaType.WarningMessage))
			{
				this.AddSupportMessage(xmlComplexType, xmlElement, schemaType.WarningMessage);
			}

			return schemaElement;
		}
	}
}
