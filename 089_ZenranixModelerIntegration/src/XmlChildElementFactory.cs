/*
 * Expands an XML schema element into its child elements for the mapping tree. GetChildElements
 * starts from the element's schema type: first a value child for simple content, then the
 * attributes and elements of the type and its base types. GetResolvedSchemaElements flattens
 * schema particles into value and choice elements. A value becomes an object node, an inheritance
 * node or an inline value, depending on the container and the schema type, and a choice becomes a
 * (choice) node that holds its options. GetInheritanceChildElements adds one object child per
 * concrete type under an inheritance node, and the container's IsImport flag decides which
 * particle groups are kept.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    public static class XmlChildElementFactory
    {
        public static List<IElement> GetChildElements(XmlElement element)
        {
            var result = new List<IElement>();

            ISchemaType schemaType = element.SchemaType;

            // Simple content becomes one mandatory, single value child at step (content), typed by
            // the simple type.
            if (schemaType.HasSimpleContent)
            {
                IElementPath contentPath = element.Path.AddStep("(content)");
                var valueElement = new XmlElement(element, element.IsImport, ElementType.Value, contentPath, null, null, 1, 1, false, string.Empty, schemaType.SimpleType, false, true);
                result.Add(valueElement);
            }

            // Attributes and elements are added after it, so a simple-content value child always
            // comes first in the result.
            AddChildElementsForType(schemaType, element, element.Path, result);

            return result;
        }

        // Recursively add childElements. For this type and for all base types.
        private static void AddChildElementsForType(ISchemaType type, IElement container, IElementPath pathSoFar, IList<IElement> result)
        {
            // Base-type members are collected before this type's own, so inherited attributes and
            // elements come first.
            var attributes = new List<ISchemaAttribute>();
            var schemaElements = new List<ISchemaElement>();
            GetSchemaTypeChildren(type, container.IsImport, attributes, schemaElements);

            foreach (ISchemaAttribute schemaAttribute in attributes)
            {
                IElementPath path = pathSoFar.AddStep(schemaAttribute.XmlQualifiedName);
                // Optional attributes get minOccurs 0 and all others get 1; every attribute has
                // maxOccurs 1.
                int minOccurs = schemaAttribute.Use == SchemaAttributeUse.Optional ? 0 : 1;

                var element = new XmlElement(container, container.IsImport, ElementType.Value, path, null, null, minOccurs, 1, false, string.Empty, schemaAttribute.Type, true, false);
                // Copies any schema error recorded for the attribute onto the new element.
                element.ErrorMessage = schemaAttribute.ErrorMessage;
                

                result.Add(element);
            }

            // Each resolved entry is a value or a choice; other kinds add nothing in
            // AddChildSchemaElements.
            foreach (ISchemaElement descendantSchemaElement in schemaElements)
            {
                AddChildSchemaElements(container, descendantSchemaElement, result);
            }
        }

        private static void AddChildSchemaElements(IElement container, ISchemaElement element, IList<IElement> result)
        {
            if (element == null)
            {
                return;
            }

            // Only Value and Choice schema elements produce output; any other type is ignored.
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
            if (container == null)
            {
                return;
            }

            // Each option of the choice is flattened first, with the export flag set to the
            // inverse of the container's import flag.
            IEnumerable<ISchemaElement> resolvedSchemaElements = choiceSchema.Children.SelectMany(c => GetResolvedSchemaElements(c, !container.IsImport));

            IElementPath choicePath = container.Path.AddStep("(choice)");
            // The choice node copies the choice's occurrence bounds and has no primitive type.
            var choiceElementToAdd = new XmlElement(container, container.IsImport, ElementType.Choice, choicePath, null, null, choiceSchema.MinOccurs, choiceSchema.MaxOccurs, false, "", PrimitiveType.Unknown, false, false);
            var cchildren = new List<IElement>();
            foreach (ISchemaElement resolvedSchemaElement in resolvedSchemaElements)
            {
                // Options are built with the choice node as container, so their paths extend the
                // (choice) path, and they are attached to it rather than to result.
                AddChildSchemaElements(choiceElementToAdd, resolvedSchemaElement, cchildren);
            }

            foreach (IElement child in cchildren)
            {
                choiceElementToAdd.AddChild(child);
            }

            result.Add(choiceElementToAdd);
        }

        private static void AddChildrenForSchemaElement(IElement container, ISchemaElement schemaElement, IList<IElement> result)
        {
            if (container == null)
            {
                return;
            }

            // A single-occurrence element with simple content can be flattened into its container
            // as a value, and an (any) element is always treated this way.
            var hasChildrenAsAttribute = schemaElement.SchemaType.HasSimpleContent && schemaElement.MaxOccurs == 1;
            if (schemaElement.XmlQualifiedName == "(any)")
            {
                hasChildrenAsAttribute = true;
            }

            // A nested node is produced unless the container is an object type and the element can
            // be flattened.
            if (!container.IsObjectType || !hasChildrenAsAttribute)
            {
                // A type marked IsInheritance gets an inheritance node over its concrete types.
                // Otherwise an object node is added only when exactly one concrete type exists, so
                // zero or several concrete types without IsInheritance add nothing.
                IList<ISchemaType> nonAbstractSelfAndSubTypes = schemaElement.SchemaType.GetNonAbstractSelfAndSubTypes();
                if (schemaElement.SchemaType.IsInheritance)
                {
                    IElementPathStep inheritanceStep = XmlElementPathStepUtil.CreateInheritancePathStep(schemaElement.XmlQualifiedName, schemaElement.SchemaType.XmlQualifiedName);
                    IElementPath inheritancePath = container.Path.AddStep(inheritanceStep);

                    var inheritanceElement = new XmlElement(container, container.IsImport, ElementType.Inheritance, inheritancePath, schemaElement);
                    AddChildrenForInheritance(inheritanceElement, nonAbstractSelfAndSubTypes);
                    result.Add(inheritanceElement);
                }
                else if (nonAbstractSelfAndSubTypes.Count == 1)
                {
                    IElementPath path = BuildPath(container.Path, schemaElement, nonAbstractSelfAndSubTypes[0]);
                    var objectElement = new XmlElement(container, container.IsImport, ElementType.Object, path, schemaElement, nonAbstractSelfAndSubTypes[0]);
                    result.Add(objectElement);
                }
            }
            else
            {
                // In the flattened case the element becomes a value on the container, and its
                // type's attributes follow as siblings whose paths lie under this element's path.
                IElementPath path = container.Path.AddStep(schemaElement.XmlQualifiedName);

                var elementToAdd = new XmlElement(container, container.IsImport, schemaElement.ElementType, path, schemaElement.SchemaType, schemaElement.SchemaType, schemaElement.MinOccurs, schemaElement.MaxOccurs, schemaElement.Nillable, schemaElement.ExpectedContentTypes, schemaElement.SchemaType.SimpleType, false, false);
                result.Add(elementToAdd);

                AddChildElementsForType(schemaElement.SchemaType, container, path, result);
            }
        }

        public static IList<IElement> GetInheritanceChildElements(XmlElement container)
        {
            // Expands an existing inheritance node on demand and returns the container's whole
            // child list, including any children it already had.
            IList<ISchemaType> schemaTypes = container.SchemaType.GetNonAbstractSelfAndSubTypes();
            AddChildrenForInheritance(container, schemaTypes);

            return container.Children;
        }

        private static void AddChildrenForInheritance(XmlElement container, IEnumerable<ISchemaType> schemaTypes)
        {
            IElementPathStep step = container.Path.LastStep;
            // The remaining text is recombined with the step's namespace so that each child step
            // pairs the element name with one concrete type.
            string name = XmlElementPathStepUtil.GetElementName(step).Substring("(inheritance) ".Length); // (inheritance) xxx=> xxx
            string ns = XmlElementPathStepUtil.GetElementNamespace(step);

            string combined = XmlSchemaUtil.AddNamespace(name, ns);

            foreach (ISchemaType childSchemaType in schemaTypes)
            {
                string typeToUse = childSchemaType.XmlQualifiedName;

                var descendantStep = XmlElementPathStepUtil.Create(combined, typeToUse);
                IElementPath childStep = container.Path.AddStep(descendantStep);
                // Each concrete type becomes a mandatory, single object child, with the
                // container's schema type passed alongside it.
                var childElement = new XmlElement(container, container.IsImport, ElementType.Object, childStep, childSchemaType, container.SchemaType, 1, 1, false, "", PrimitiveType.Unknown, false, false);
                container.AddChild(childElement);
            }
        }

        private static IElementPath BuildPath(IElementPath containerPath, ISchemaElement schemaElement, ISchemaType schemaType)
        {
            // The type is written into the step only when it differs from the element's declared
            // type, as when a subtype stands in for the declared base.
            string typeToUse = string.Empty;
            if (schemaElement.SchemaType != schemaType)
            {
                typeToUse = schemaType.XmlQualifiedName;
            }

            var step = XmlElementPathStepUtil.Create(schemaElement.XmlQualifiedName, typeToUse);
            return containerPath.AddStep(step);
        }

        private static void GetSchemaTypeChildren(ISchemaType type, bool isImport, IList<ISchemaAttribute> attributes, IList<ISchemaElement> schemaElements)
        {
            // recursively add childElements of the baseType
            if (type.BaseType != null && type.DerivedBy != SchemaTypeDerivation.Restriction)
            {
                GetSchemaTypeChildren(type.BaseType, isImport, attributes, schemaElements);
            }

            // Prohibited attributes are dropped; optional and required ones are kept.
            attributes.AddRange(type.Attributes.Where(attribute => attribute.Use != SchemaAttributeUse.Prohibited));

            // A type without a content particle contributes attributes only.
            if (type.SchemaElement == null)
            {
                return;
            }

            IEnumerable<ISchemaElement> elementsToAdd = GetResolvedSchemaElements(type.SchemaElement, !isImport);

            schemaElements.AddRange(elementsToAdd);
        }

        /// <summary>
        /// Flattens a particle tree into its value and choice leaves, depth-first and in order. For
        /// example, a sequence holding a value and a nested sequence with a choice resolves to the
        /// value followed by the choice.
        /// </summary>
        private static IEnumerable<ISchemaElement> GetResolvedSchemaElements(ISchemaElement schemaElement, bool isExport)
        {
            if (schemaElement.MaxOccurs == 0)
            {
                // Nothing should be mapped 
                return new List<ISchemaElement>();
            }

            if (schemaElement.ElementType == ElementType.Value || schemaElement.ElementType == ElementType.Choice)
            {
                return ListUtil.New(schemaElement);
            }

            // In export mode any other group is dropped together with everything under it, while
            // in import mode every group is looked through.
            if (isExport && schemaElement.ElementType != ElementType.Sequence && schemaElement.ElementType != ElementType.All)
            {
                // only sequence and all have a domain model representation
                return new List<ISchemaElement>();
            }

            var resolved = new List<ISchemaElement>();

            foreach (ISchemaElement schemaElementChild in schemaElement.Children)
            {
                IEnumerable<ISchemaElement> elementsToAdd = GetResolvedSchemaElements(schemaElementChild, isExport);
                resolved.AddRange(elementsToAdd);
            }

            return resolved;
        }
    }
}
