/*
 * Turns schema elements and types into trees of XmlElement. Create(ISchemaElement) builds a root,
 * and XmlElement.CachedChildren later calls GetChildElements for Object elements or
 * GetInheritanceChildElements for Inheritance elements. An object's children are, in order: a
 * content value element when the type has simple content, its attribute value elements, and
 * element members collected along the base chain. Nested groupings are flattened so only value and
 * choice members remain. A value member becomes either a value element with its type's attributes
 * placed beside it, an object element, or an inheritance element with one child per concrete type.
 * A choice becomes a choice element holding its options. Each level extends the container's path
 * by one step.
 */
namespace Zenranix.Modeler.Integration
{
    using System.Collections.Generic;
    using System.Linq;
    using Zenranix.Modeler.Utility;

    /// <summary>
    /// Creates XML elements for a given schema element.
    /// </summary>
    public static class XmlElementFactory
    {
        public static List<IElement> GetChildElements(XmlElement container)
        {
            var childElements = new List<IElement>();
            var parentSchemaType = container.SchemaType;
            // Text content is exposed first as a synthetic "(content)" value element typed with
            // the simple type.
            if (parentSchemaType.HasSimpleContent)
            {
                var propertyPath = container.Path.AddNameStep(XmlElementPathStepUtil.CONTENT_NAME);
                var contentElement = XmlElementFactory.Create(container, ElementType.Value, propertyPath, primitiveType: parentSchemaType.SimpleType, isContent: true);
                childElements.Add(contentElement);
            }

            AddChildElementsForType(parentSchemaType, container, container.Path, childElements);
            return childElements;
        }

        private static void AddChildElementsForType(ISchemaType type, IElement container, IElementPath pathSoFar, IList<IElement> result)
        {
            var attributes = new List<ISchemaAttribute>();
            var schemaElements = new List<ISchemaElement>();
            // Base members are gathered first, so inherited attributes and elements precede the
            // type's own.
            GetSchemaTypeChildren(type, attributes, schemaElements);

            foreach (var attribute in attributes)
            {
                var path = pathSoFar.AddStep(new ElementPathStep(QName.From(attribute.XmlQualifiedName)));
                // Anything other than Optional becomes minOccurs 1; Prohibited never gets here,
                // because GetSchemaTypeChildren drops it. Optional becomes 0. maxOccurs keeps its
                // default of 1.
                var isRequired = attribute.Use != SchemaAttributeUse.Optional ? 1 : 0;
                var xmlElement = XmlElementFactory.Create(container, ElementType.Value, path, minOccurs: isRequired, primitiveType: attribute.Type, isXmlAttribute: true);
                // No schema type is passed to Create, so the attribute's own error is the
                // element's only message.
                xmlElement.ErrorMessage = attribute.ErrorMessage;
                result.Add(xmlElement);
            }

            // These members are already resolved to value and choice elements, the only two kinds
            // AddChildSchemaElements handles; anything else would be ignored there.
            foreach (var schemaElement in schemaElements)
            {
                AddChildSchemaElements(container, schemaElement, result);
            }
        }

        private static void AddChildSchemaElements(IElement container, ISchemaElement element, IList<IElement> result)
        {
            if (element is null)
            {
                return;
            }

            if (element.ElementType == ElementType.Value)
            {
                AddChildrenForSchemaElement(container, element, result);
            }

            if (element.ElementType == ElementType.Choice)
            {
                AddChildrenForChoice(container, element, result);
            }
        }

        private static void AddChildrenForChoice(IElement container, ISchemaElement choiceSchema, IList<IElement> result)
        {
            if (container is null)
            {
                return;
            }

            // Each option is resolved too: groupings are flattened and options with MaxOccurs 0
            // are dropped.
            var childNodes = choiceSchema.Children.SelectMany(GetResolvedSchemaElements);
            var path = container.Path.AddNameStep(XmlElementPathStepUtil.CHOICE_NAME);

            // The choice element takes the choice's occurrence bounds, and Create names it
            // "ChoiceBase".
            var xmlElement = XmlElementFactory.Create(container, ElementType.Choice, path, minOccurs: choiceSchema.MinOccurs, maxOccurs: choiceSchema.MaxOccurs);

            // Options are built with the choice element as their container and attached through
            // AddChild, which marks its children as built so CachedChildren never rebuilds them.
            // Nested choices become nested choice elements.
            var choiceResult = new List<IElement>();
            foreach (var childNode in childNodes)
            {
                AddChildSchemaElements(xmlElement, childNode, choiceResult);
            }

            foreach (var childNode in choiceResult)
            {
                xmlElement.AddChild(childNode);
            }

            result.Add(xmlElement);
        }

        private static void AddChildrenForSchemaElement(IElement container, ISchemaElement schemaElement, IList<IElement> result)
        {
            if (container is null)
            {
                return;
            }

            // A member becomes an object unless it is a single simple-content element. An
            // unbounded or optional-max string member (MaxOccurs -1 or 0) gives true; a single
            // string gives false. The "(any)" element is always treated as single.
            var showAsList = !schemaElement.SchemaType.HasSimpleContent || schemaElement.MaxOccurs != 1;
            if (schemaElement.XmlQualifiedName == "(any)")
            {
                showAsList = false;
            }

            // Inside a container that is not an object type, every member goes down this branch.
            // If no concrete type remains (types.Count 0), nothing is added for the member.
            if (!container.IsObjectType || showAsList)
            {
                var types = schemaElement.SchemaType.GetNonAbstractSelfAndSubTypes();
                // More than one concrete type: one inheritance element carries "(inheritance) "
                // plus the element name and the declared type, and gets one object child per
                // concrete type at once.
                if (schemaElement.SchemaType.IsInheritance)
                {
                    var inheritancePathStep = XmlElementPathStepUtil.CreateInheritancePathStep(schemaElement.XmlQualifiedName, schemaElement.SchemaType.XmlQualifiedName);
                    var path = container.Path.AddStep(inheritancePathStep);
                    var inheritanceElement = XmlElementFactory.Create(container, ElementType.Inheritance, path, schemaElement);
                    AddChildrenForInheritance(inheritanceElement, types);
                    result.Add(inheritanceElement);
                    return;
                }

                if (types.Count == 1)
                {
                    // The single concrete type may be a subtype, e.g. an abstract declared type
                    // with one concrete subtype; BuildPath then records that subtype's name in the
                    // step.
                    var path = BuildPath(container.Path, schemaElement, types[0]);
                    var objElement = XmlElementFactory.Create(container, ElementType.Object, path, schemaElement, types[0]);
                    result.Add(objElement);
                    return;
                }
            }
            else
            {
                // A single simple-content member inside an object: a value element named after the
                // member. Its type's attributes are then added to the same container with paths
                // under valuePath, so they sit beside the value rather than beneath it.
                var valuePath = container.Path.AddStep(new ElementPathStep(QName.From(schemaElement.XmlQualifiedName)));
                var valueElement = XmlElementFactory.Create(container, schemaElement.ElementType, valuePath, schemaElement.SchemaType, schemaElement.SchemaType, schemaElement.MinOccurs, schemaElement.MaxOccurs, schemaElement.Nillable,
                    schemaElement.SchemaType.SimpleType);
                valueElement.ErrorMessage = schemaElement.ErrorMessage;

                result.Add(valueElement);
                AddChildElementsForType(schemaElement.SchemaType, container, valuePath, result);
            }
        }

        public static IList<IElement> GetInheritanceChildElements(XmlElement container)
        {
            // Fills container.Children through AddChild and returns that same list object.
            var types = container.SchemaType.GetNonAbstractSelfAndSubTypes();
            AddChildrenForInheritance(container, types);
            return container.Children;
        }

        private static void AddChildrenForInheritance(XmlElement container, IEnumerable<ISchemaType> schemaTypes)
        {
            var inh = container.Path.LastStep;
            // The last step was built by CreateInheritancePathStep, so removing the prefix,
            // trailing space included, gives back the element name: "(inheritance) order" becomes
            // "order". The namespace is kept.
            var name = inh.GetElementName().Substring(XmlElementPathStepUtil.INHERITANCE_NAME.Length);
            var qualifiedName = new QName(inh.GetElementNamespace(), name);
            foreach (var type in schemaTypes)
            {
                var typePathStep = new ElementPathStep(qualifiedName, QName.From(type.XmlQualifiedName));
                var path = container.Path.AddStep(typePathStep);
                // The concrete type is shown and the declared type is kept as source, which lets
                // Create set IsDefaultType on the child whose type is the declared one.
                var childElement = XmlElementFactory.Create(container, ElementType.Object, path, type, container.SchemaType);
                container.AddChild(childElement);
            }
        }

        private static IElementPath BuildPath(IElementPath containerPath, ISchemaElement schemaElement, ISchemaType schemaType)
        {
            var typeName = string.Empty;
            // The type name is recorded only when it differs from the declared type; otherwise the
            // step's type part is built from an empty string.
            if (!Equals(schemaElement.SchemaType, schemaType))
            {
                typeName = schemaType.XmlQualifiedName;
            }

            var step = new ElementPathStep(QName.From(schemaElement.XmlQualifiedName), QName.From(typeName));
            return containerPath.AddStep(step);
        }

        private static void GetSchemaTypeChildren(ISchemaType type, IList<ISchemaAttribute> attributes, IList<ISchemaElement> schemaElements)
        {
            // Restriction repeats inherited members, so base members are not collected for
            // restrictions; extension types add their own members to the inherited ones.
            if (type.BaseType is not null && type.DerivedBy != SchemaTypeDerivationMethod.Restriction)
            {
                GetSchemaTypeChildren(type.BaseType, attributes, schemaElements);
            }

            // Prohibited attributes are dropped here, so they never reach the attribute loop.
            attributes.AddRange(type.Attributes.Where(attribute => attribute.Use != SchemaAttributeUse.Prohibited));

            if (type.SchemaElement is null)
            {
                return;
            }

            var resolved = GetResolvedSchemaElements(type.SchemaElement);
            schemaElements.AddRange(resolved);
        }

        private static IEnumerable<ISchemaElement> GetResolvedSchemaElements(ISchemaElement schemaElement)
        {
            // A member allowed zero times can never occur, so it is dropped together with
            // everything under it.
            if (schemaElement.MaxOccurs == 0)
            {
                return new List<ISchemaElement>();
            }

            // Value and choice members are kept whole; any other element is replaced by its
            // resolved children, recursively, which flattens nested groupings.
            if (schemaElement.ElementType == ElementType.Value || schemaElement.ElementType == ElementType.Choice)
            {
                return new List<ISchemaElement> { schemaElement };
            }

            var resolved = new List<ISchemaElement>();
            foreach (var child in schemaElement.Children)
            {
                var resolvedChild = GetResolvedSchemaElements(child);
                resolved.AddRange(resolvedChild);
            }

            return resolved;
        }

        public static XmlElement Create(ISchemaElement schemaElement)
        {
            var xmlElement = Create(null, ElementType.Object, new ElementPath().AddStep(new ElementPathStep(QName.From(schemaElement.XmlQualifiedName))), schemaElement);

            // With several concrete types, the single-step path is swapped for an inheritance step
            // and the type becomes Inheritance, so CachedChildren later yields one child per
            // concrete type.
            if (schemaElement.SchemaType.IsInheritance)
            {
                var inheritancePathStep = XmlElementPathStepUtil.CreateInheritancePathStep(
                    schemaElement.XmlQualifiedName,
                    schemaElement.SchemaType.XmlQualifiedName);
                xmlElement.Path = new ElementPath().AddStep(inheritancePathStep);
                xmlElement.ElementType = ElementType.Inheritance;
            }

            return xmlElement;
        }

        public static XmlElement Create(ISchemaElement schemaElement, ElementType elementType)
        {
            var path = new ElementPath().AddStep(new ElementPathStep(QName.From(schemaElement.XmlQualifiedName)));

            // Unlike the one-argument overload, this does no inheritance check; the caller picks
            // the element type.
            var xmlElement = Create(null, elementType, path, schemaElement);

            return xmlElement;
        }

        private static XmlElement Create(IElement container, ElementType elementType, IElementPath path, ISchemaElement schemaElement)
        {
            return Create(container, elementType, path, schemaElement.SchemaType, schemaElement.SchemaType, schemaElement.MinOccurs, schemaElement.MaxOccurs, schemaElement.Nillable);
        }

        private static XmlElement Create(IElement container, ElementType elementType, IElementPath path, ISchemaElement schemaElement, ISchemaType schemaType)
        {
            // schemaType replaces the shown type, while the source stays the member's declared
            // type.
            return Create(container, elementType, path, schemaType, schemaElement.SchemaType, schemaElement.MinOccurs, schemaElement.MaxOccurs, schemaElement.Nillable);
        }

        public static XmlElement Create(IElement container, ElementType elementType, IElementPath path, ISchemaType schemaType = null, ISchemaType sourceSchemaType = null, int minOccurs = 1, int maxOccurs = 1, bool nillable = false, PrimitiveType primitiveType = PrimitiveType.Unknown, bool isXmlAttribute = false, bool isContent = false)
        {
            var answer = new XmlElement(container) { ElementType = elementType, PrimitiveType = primitiveType, Path = path, SchemaType = schemaType, SourceSchemaType = sourceSchemaType, MinOccurs = minOccurs, MaxOccurs = maxOccurs, Nillable = nillable, IsXmlAttribute = isXmlAttribute, IsContent = isContent };
            // Choices get a fixed exposed name. Others use the schema type's local name, falling
            // back to LocalName when there is no type name or the element is a value.
            if (answer.ElementType == ElementType.Choice)
            {
                answer.ExposedName = "ChoiceBase";
            }
            else
            {
                var qualifiedName = answer.SchemaType?.XmlQualifiedName;
                answer.ExposedName = qualifiedName is null ? null : XmlSchemaUtil.GetLocalName(qualifiedName);
                if (string.IsNullOrEmpty(answer.ExposedName) || answer.ElementType == ElementType.Value)
                {
                    answer.ExposedName = answer.LocalName;
                }
            }

            // The type's messages and the first facet of each kind (max length, fraction digits,
            // total digits) are copied onto the element.
            if (schemaType is not null)
            {
                answer.ErrorMessage = schemaType.ErrorMessage;
                answer.WarningMessage = schemaType.WarningMessage;

                var maxLength = schemaType.Facets.OfType<MaxLengthSchemaFacet>().FirstOrDefault();
                if (maxLength is not null)
                {
                    answer.MaxLength = maxLength.Value;
                }

                var fractionDigits = schemaType.Facets.OfType<FractionDigitsSchemaFacet>().FirstOrDefault();
                if (fractionDigits is not null)
                {
                    answer.FractionDigits = fractionDigits.Value;
                }

                var totalDigits = schemaType.Facets.OfType<TotalDigitsSchemaFacet>().FirstOrDefault();
                if (totalDigits is not null)
                {
                    answer.TotalDigits = totalDigits.Value;
                }
            }

            // True only under an inheritance element, and only for the child whose shown type is
            // the declared source type.
            answer.IsDefaultType = answer.ParentElement is { ElementType: ElementType.Inheritance } && sourceSchemaType == schemaType;

            return answer;
        }
    }
}
