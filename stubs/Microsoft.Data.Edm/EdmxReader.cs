// Stand-in for Microsoft.Data.Edm (OData V1-V3 entity data model): reads an EDMX document
// (edmx:Edmx / edmx:DataServices / Schema) of CSDL 1.0-3.0 into a model.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Microsoft.Data.Edm.Library;
using Microsoft.Data.Edm.Validation;

namespace Microsoft.Data.Edm.Csdl
{
    public static class EdmxReader
    {
        private static readonly string[] EdmxNamespaces =
        {
            "http://schemas.microsoft.com/ado/2007/06/edmx",
            "http://schemas.microsoft.com/ado/2008/10/edmx",
            "http://schemas.microsoft.com/ado/2009/11/edmx"
        };

        private const string MetadataNamespace = "http://schemas.microsoft.com/ado/2007/08/dataservices/metadata";

        /// <summary>
        /// Reads the document; on failure the model is null and the errors tell why.
        /// </summary>
        public static bool TryParse(XmlReader reader, out IEdmModel model, out IEnumerable<EdmError> errors)
        {
            var errorList = new List<EdmError>();
            model = null;
            errors = errorList;

            XDocument document;
            try
            {
                document = XDocument.Load(reader);
            }
            catch (XmlException e)
            {
                errorList.Add(new EdmError(EdmErrorCode.XmlError, e.Message));
                return false;
            }

            var root = document.Root;
            if (root == null || root.Name.LocalName != "Edmx" || !EdmxNamespaces.Contains(root.Name.NamespaceName))
            {
                errorList.Add(new EdmError(EdmErrorCode.UnexpectedXmlElement,
                    "The root element is not an EDMX element of OData version 1.0 to 3.0."));
                return false;
            }

            var dataServices = root.Element(XName.Get("DataServices", root.Name.NamespaceName));
            if (dataServices == null)
            {
                errorList.Add(new EdmError(EdmErrorCode.UnexpectedXmlElement, "The EDMX document has no DataServices element."));
                return false;
            }

            var result = new CsdlModel
            {
                EdmVersion = ParseVersion((string)root.Attribute("Version")),
                DataServiceVersion = ParseVersion((string)dataServices.Attribute(XName.Get("DataServiceVersion", MetadataNamespace)))
            };

            new Builder(result, errorList).Build(dataServices.Elements().Where(e => e.Name.LocalName == "Schema").ToList());
            if (errorList.Count > 0)
            {
                return false;
            }

            model = result;
            return true;
        }

        private static Version ParseVersion(string text)
        {
            return Version.TryParse(text ?? string.Empty, out var version) ? version : null;
        }

        private class Builder
        {
            private readonly CsdlModel model;
            private readonly List<EdmError> errors;
            private readonly Dictionary<string, string> aliases = new Dictionary<string, string>(StringComparer.Ordinal);
            private readonly Dictionary<string, CsdlAssociation> associations = new Dictionary<string, CsdlAssociation>(StringComparer.Ordinal);
            private readonly List<(CsdlStructuredType type, XElement element)> structuredTypes = new List<(CsdlStructuredType, XElement)>();

            public Builder(CsdlModel model, List<EdmError> errors)
            {
                this.model = model;
                this.errors = errors;
            }

            public void Build(IList<XElement> schemas)
            {
                // First every named type and association, so that references can be resolved
                // whatever their order in the document.
                foreach (var schema in schemas)
                {
                    var ns = (string)schema.Attribute("Namespace") ?? string.Empty;
                    var alias = (string)schema.Attribute("Alias");
                    if (!string.IsNullOrEmpty(alias))
                        aliases[alias] = ns;

                    foreach (var element in schema.Elements())
                    {
                        switch (element.Name.LocalName)
                        {
                            case "EntityType":
                                AddStructuredType(new CsdlEntityType(ns, (string)element.Attribute("Name"), IsTrue(element, "Abstract"), IsTrue(element, "OpenType")), element);
                                break;
                            case "ComplexType":
                                AddStructuredType(new CsdlComplexType(ns, (string)element.Attribute("Name"), IsTrue(element, "Abstract"), IsTrue(element, "OpenType")), element);
                                break;
                            case "EnumType":
                                var enumType = new CsdlEnumType(ns, (string)element.Attribute("Name"));
                                Describe(enumType, element);
                                model.TypesByName[enumType.FullName()] = enumType;
                                model.Elements.Add(enumType);
                                break;
                            case "Association":
                                AddAssociation(ns, element);
                                break;
                        }
                    }
                }

                foreach (var (type, element) in structuredTypes)
                {
                    ReadStructuredType(type, element);
                }

                foreach (var (type, _) in structuredTypes)
                {
                    foreach (var navigationProperty in type.Properties.OfType<CsdlNavigationProperty>())
                    {
                        ResolvePartner(navigationProperty);
                    }
                }

                foreach (var schema in schemas)
                {
                    var ns = (string)schema.Attribute("Namespace") ?? string.Empty;
                    foreach (var element in schema.Elements().Where(e => e.Name.LocalName == "EntityContainer"))
                    {
                        ReadEntityContainer(ns, element);
                    }
                }
            }

            private void AddStructuredType(CsdlStructuredType type, XElement element)
            {
                Describe(type, element);
                model.TypesByName[type.FullName()] = type;
                model.Elements.Add(type);
                structuredTypes.Add((type, element));
            }

            private void AddAssociation(string ns, XElement element)
            {
                var association = new CsdlAssociation(ns, (string)element.Attribute("Name"));
                Describe(association, element);
                foreach (var end in element.Elements().Where(e => e.Name.LocalName == "End"))
                {
                    association.Ends.Add(new CsdlAssociationEnd
                    {
                        Role = (string)end.Attribute("Role"),
                        TypeName = Normalize((string)end.Attribute("Type")),
                        Multiplicity = ParseMultiplicity((string)end.Attribute("Multiplicity"))
                    });
                }
                association.PrincipalRole = (string)element.Elements().FirstOrDefault(e => e.Name.LocalName == "ReferentialConstraint")
                    ?.Elements().FirstOrDefault(e => e.Name.LocalName == "Principal")?.Attribute("Role");
                associations[association.FullName()] = association;
                model.Elements.Add(association);
            }

            private void ReadStructuredType(CsdlStructuredType type, XElement element)
            {
                var baseTypeName = (string)element.Attribute("BaseType");
                if (!string.IsNullOrEmpty(baseTypeName))
                {
                    type.BaseType = model.FindDeclaredType(Normalize(baseTypeName)) as IEdmStructuredType;
                    if (type.BaseType == null)
                        errors.Add(new EdmError(EdmErrorCode.BadUnresolvedType, $"The base type '{baseTypeName}' of '{type.FullName()}' is not declared."));
                }

                foreach (var child in element.Elements())
                {
                    switch (child.Name.LocalName)
                    {
                        case "Key":
                            if (type is CsdlEntityType entityType)
                            {
                                entityType.KeyNames.AddRange(child.Elements().Where(e => e.Name.LocalName == "PropertyRef").Select(e => (string)e.Attribute("Name")));
                            }
                            break;
                        case "Property":
                            var property = new CsdlStructuralProperty(type, (string)child.Attribute("Name"), ReadTypeReference(child), (string)child.Attribute("DefaultValue"));
                            Describe(property, child);
                            type.Properties.Add(property);
                            break;
                        case "NavigationProperty":
                            if (type is CsdlEntityType declaringType)
                            {
                                type.Properties.Add(ReadNavigationProperty(declaringType, child));
                            }
                            break;
                    }
                }
            }

            private CsdlNavigationProperty ReadNavigationProperty(CsdlEntityType declaringType, XElement element)
            {
                var navigationProperty = new CsdlNavigationProperty(declaringType, (string)element.Attribute("Name"))
                {
                    RelationshipName = Normalize((string)element.Attribute("Relationship")),
                    FromRole = (string)element.Attribute("FromRole"),
                    ToRole = (string)element.Attribute("ToRole")
                };
                Describe(navigationProperty, element);

                associations.TryGetValue(navigationProperty.RelationshipName ?? string.Empty, out var association);
                navigationProperty.Association = association;
                var toEnd = association?.Ends.FirstOrDefault(e => e.Role == navigationProperty.ToRole);
                if (toEnd == null)
                {
                    errors.Add(new EdmError(EdmErrorCode.BadUnresolvedType,
                        $"The navigation property '{declaringType.FullName()}.{navigationProperty.Name}' refers to an unknown association end."));
                    navigationProperty.Type = new CsdlTypeReference(new CsdlUnresolvedType(navigationProperty.RelationshipName ?? string.Empty), true);
                    return navigationProperty;
                }

                navigationProperty.ToMultiplicity = toEnd.Multiplicity;
                var targetType = model.FindDeclaredType(toEnd.TypeName) ?? (IEdmType)new CsdlUnresolvedType(toEnd.TypeName ?? string.Empty);
                var target = new CsdlTypeReference(targetType, toEnd.Multiplicity != EdmMultiplicity.One);
                navigationProperty.Type = toEnd.Multiplicity == EdmMultiplicity.Many
                    ? new CsdlTypeReference(new CsdlCollectionType(new CsdlTypeReference(targetType, false)), false)
                    : target;

                navigationProperty.IsPrincipal = association.PrincipalRole != null && association.PrincipalRole == navigationProperty.FromRole;
                return navigationProperty;
            }

            /// <summary>
            /// The partner is the navigation property of the other end's type for the same
            /// association in the other direction. Without one, a partner is made for that end
            /// which its type does not list.
            /// </summary>
            private void ResolvePartner(CsdlNavigationProperty navigationProperty)
            {
                if (navigationProperty.Partner != null || navigationProperty.Association == null)
                    return;

                var otherType = navigationProperty.ToEntityType() as CsdlEntityType;
                var partner = otherType?.Properties.OfType<CsdlNavigationProperty>().FirstOrDefault(p =>
                    p != navigationProperty && p.Association == navigationProperty.Association
                    && p.FromRole == navigationProperty.ToRole && p.ToRole == navigationProperty.FromRole);

                if (partner == null)
                {
                    var fromEnd = navigationProperty.Association.Ends.FirstOrDefault(e => e.Role == navigationProperty.FromRole);
                    var declaringType = (IEdmEntityType)otherType ?? (IEdmEntityType)navigationProperty.DeclaringType;
                    partner = new CsdlNavigationProperty(declaringType, navigationProperty.FromRole)
                    {
                        RelationshipName = navigationProperty.RelationshipName,
                        FromRole = navigationProperty.ToRole,
                        ToRole = navigationProperty.FromRole,
                        Association = navigationProperty.Association,
                        ToMultiplicity = fromEnd?.Multiplicity ?? EdmMultiplicity.Unknown
                    };
                    var sourceType = navigationProperty.DeclaringType;
                    partner.Type = partner.ToMultiplicity == EdmMultiplicity.Many
                        ? new CsdlTypeReference(new CsdlCollectionType(new CsdlTypeReference(sourceType, false)), false)
                        : new CsdlTypeReference(sourceType, partner.ToMultiplicity != EdmMultiplicity.One);
                }

                navigationProperty.Partner = partner;
                partner.Partner = navigationProperty;
            }

            private void ReadEntityContainer(string ns, XElement element)
            {
                var container = new CsdlEntityContainer(ns, (string)element.Attribute("Name"));
                Describe(container, element);
                foreach (var child in element.Elements().Where(e => e.Name.LocalName == "EntitySet"))
                {
                    var typeName = (string)child.Attribute("EntityType");
                    var entityType = model.FindDeclaredType(Normalize(typeName)) as IEdmEntityType;
                    if (entityType == null)
                    {
                        errors.Add(new EdmError(EdmErrorCode.BadUnresolvedType, $"The entity type '{typeName}' of entity set '{(string)child.Attribute("Name")}' is not declared."));
                        continue;
                    }
                    var entitySet = new CsdlEntitySet(container, (string)child.Attribute("Name"), entityType);
                    Describe(entitySet, child);
                    container.EntitySets.Add(entitySet);
                }
                model.Elements.Add(container);
            }

            private IEdmTypeReference ReadTypeReference(XElement element)
            {
                var typeName = ((string)element.Attribute("Type") ?? string.Empty).Trim();
                var nullable = !"false".Equals((string)element.Attribute("Nullable"), StringComparison.OrdinalIgnoreCase);
                return ReadTypeReference(typeName, nullable, element);
            }

            private IEdmTypeReference ReadTypeReference(string typeName, bool nullable, XElement facets)
            {
                if (typeName.StartsWith("Collection(", StringComparison.Ordinal) && typeName.EndsWith(")", StringComparison.Ordinal))
                {
                    var elementTypeName = typeName.Substring("Collection(".Length, typeName.Length - "Collection(".Length - 1).Trim();
                    return new CsdlTypeReference(new CsdlCollectionType(ReadTypeReference(elementTypeName, true, facets)), nullable);
                }

                var definition = model.FindDeclaredType(Normalize(typeName)) ?? (IEdmType)new CsdlUnresolvedType(typeName);
                if (definition is IEdmPrimitiveType primitive && primitive.PrimitiveKind == EdmPrimitiveTypeKind.String)
                {
                    var maxLengthText = (string)facets.Attribute("MaxLength");
                    var isUnbounded = "Max".Equals(maxLengthText, StringComparison.OrdinalIgnoreCase);
                    int? maxLength = int.TryParse(maxLengthText, NumberStyles.Integer, CultureInfo.InvariantCulture, out var length) ? length : (int?)null;
                    return new CsdlStringTypeReference(definition, nullable, isUnbounded, maxLength,
                        ParseBool((string)facets.Attribute("Unicode")), ParseBool((string)facets.Attribute("FixedLength")));
                }
                return new CsdlTypeReference(definition, nullable);
            }

            /// <summary>
            /// Reads the documentation of an element and keeps the attributes of other
            /// namespaces on it as annotations.
            /// </summary>
            private static void Describe(CsdlElement target, XElement element)
            {
                var csdlNamespace = element.Name.NamespaceName;
                foreach (var attribute in element.Attributes())
                {
                    if (attribute.IsNamespaceDeclaration || attribute.Name.NamespaceName.Length == 0 || attribute.Name.NamespaceName == csdlNamespace)
                        continue;
                    target.Annotations.Add(new CsdlDirectValueAnnotation(attribute.Name.NamespaceName, attribute.Name.LocalName, new EdmStringConstant(attribute.Value)));
                }

                var documentation = element.Elements().FirstOrDefault(e => e.Name.LocalName == "Documentation");
                if (documentation != null)
                {
                    target.Documentation = new CsdlDocumentation(
                        (string)documentation.Elements().FirstOrDefault(e => e.Name.LocalName == "Summary"),
                        (string)documentation.Elements().FirstOrDefault(e => e.Name.LocalName == "LongDescription"));
                }
            }

            /// <summary>
            /// Turns an alias-qualified name into a namespace-qualified one.
            /// </summary>
            private string Normalize(string qualifiedName)
            {
                if (string.IsNullOrEmpty(qualifiedName))
                    return qualifiedName;
                var dot = qualifiedName.LastIndexOf('.');
                if (dot <= 0)
                    return qualifiedName;
                var prefix = qualifiedName.Substring(0, dot);
                return aliases.TryGetValue(prefix, out var ns) ? ns + qualifiedName.Substring(dot) : qualifiedName;
            }

            private static EdmMultiplicity ParseMultiplicity(string text)
            {
                switch (text?.Trim())
                {
                    case "0..1": return EdmMultiplicity.ZeroOrOne;
                    case "1": return EdmMultiplicity.One;
                    case "*": return EdmMultiplicity.Many;
                    default: return EdmMultiplicity.Unknown;
                }
            }

            private static bool IsTrue(XElement element, string attributeName)
            {
                return "true".Equals((string)element.Attribute(attributeName), StringComparison.OrdinalIgnoreCase);
            }

            private static bool? ParseBool(string text)
            {
                return bool.TryParse(text, out var value) ? value : (bool?)null;
            }
        }
    }
}

namespace Microsoft.Data.Edm.Library
{
    public class CsdlEnumType : CsdlElement, IEdmSchemaType
    {
        public CsdlEnumType(string ns, string name)
        {
            Namespace = ns;
            Name = name;
        }

        public EdmTypeKind TypeKind => EdmTypeKind.Enum;

        public string Name { get; }

        public string Namespace { get; }

        public override string ToString() => this.FullName();
    }
}
