/*
 * Builds the child Element list for one Element by walking its XML schema type. Attributes and
 * content come first from any base types extended by the type, then from the type itself, and each
 * schema element becomes a leaf value, an object, an inheritance node with one object per concrete
 * subtype, or a choice node. Import containers flatten choices and subtype alternatives straight
 * into the result. Export containers wrap them in nodes whose Children hold the alternatives, and
 * only sequence groups are descended into. Value elements recurse back into the type walk,
 * extending the path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Integration.XmlSchemas;

namespace Zenranix.Modeler.Integration
{
    public static class ChildElementFactory
    {
        /// <summary>
        /// For a type with simple content, a synthetic value element is added first, under a path
        /// step named by Resources.DefaultContentName, required exactly once; attribute and element
        /// children follow it.
        /// </summary>
        public static List<Element> GetChildElements(Element element)
        {
            var childElements = new List<Element>();
            var schemaType = element.SchemaType;

            if (schemaType.HasSimpleContent)
            {
                var elementPath = element.Path.AddStep(new XmlQualifiedName(Resources.DefaultContentName));
                childElements.Add(new Element(element, ElementType.Value, elementPath, null, null, 1, 1, false, 0, schemaType.SimpleType, isAttribute: false, isDefaultContent: true, isOnlineHelpPandP: false));
            }
            AddChildElementsForType(schemaType, element, element.Path, childElements);
            return childElements;
        }

        /// <summary>
        /// True for complex content or any MaxOccurs other than 1; a simple-content element with
        /// MaxOccurs 1 returns false and is inlined as a value of an object container.
        /// </summary>
        private static bool MapsToObjectElement(SchemaElement schemaElement)
        {
            return !schemaElement.Type.HasSimpleContent || schemaElement.MaxOccurs != 1;
        }

        private static void AddChildElementsForType(SchemaType type, Element container, ElementPath pathSoFar, IList<Element> result)
        {
            var attributes = new List<SchemaAttribute>();
            var schemaElements = new List<SchemaElement>();
            // Result order is all collected attributes first, then all elements, with base-type
            // members ahead of derived ones.
            CollectChildren(type, container.IsImport, attributes, schemaElements);
            
            foreach (var attribute in attributes)
            {
                var elementPath = pathSoFar.AddStep(attribute.XmlQualifiedName);
                // Prohibited attributes were already dropped in CollectChildren, so any use other
                // than Optional is treated as required.
                var minOccurs = attribute.Use == SchemaAttributeUse.Optional ? 0 : 1;
                result.Add(new Element(container, ElementType.Value, elementPath, null, null, minOccurs, 1, false, 0, attribute.Type, isAttribute: true, isDefaultContent: false, isOnlineHelpPandP: false));
            }

            foreach (var schemaElement in schemaElements)
            {
                AddChildSchemaElements(container, schemaElement, result);
            }
        }

        private static void AddChildSchemaElements(Element container, SchemaElement element, IList<Element> result)
        {
            // Resolution only yields Value and Choice entries, so other kinds are skipped here.
            if (element != null && element.ElementType == ElementType.Value)
                { AddChildrenForSchemaElement(container, element, result); }

            if (element != null && element.ElementType == ElementType.Choice)
                { AddChildrenForChoice(container, element, result); }
        }

        private static void AddChildrenForChoice(Element container, SchemaElement schemaChoice, IList<Element> result)
        {
            if (container == null)
                { return; }

            // For import the choice leaves no node of its own: its members are added directly
            // beside the container's other children.
            if (container.IsImport)
            {
                foreach (var schemaElement in from child in schemaChoice.Children from schemaElement in GetResolvedSchemaElements(child, !container.IsImport) select schemaElement)
                {
                    AddChildSchemaElements(container, schemaElement, result);
                }
            }
            else
            {
                // The choice node reuses the container's path without adding a step and carries
                // the choice's own occurrence limits; its members are built as its Children.
                var choice = new Element(container, ElementType.Choice, container.Path, null, null, schemaChoice.MinOccurs, schemaChoice.MaxOccurs, false, 0, XmlPrimitiveType.Unknown, isAttribute: false, isDefaultContent: false, isOnlineHelpPandP: false);

                foreach (var schemaElement in from child in schemaChoice.Children from schemaElement in GetResolvedSchemaElements(child, !container.IsImport) select schemaElement)
                {
                    AddChildSchemaElements(choice, schemaElement, choice.Children);
                }
                result.Add(choice);
            }
        }

        private static void AddChildrenForSchemaElement(Element container, SchemaElement schemaElement, IList<Element> result)
        {
            if (container == null)
                { return; }

            // An object container inlines simple, single-occurring elements as value fields; any
            // other case produces a separate object element.
            if (!container.IsObjectType || MapsToObjectElement(schemaElement))
            {
                var schemaTypes = ListUtil.New(schemaElement.Type);
                // Complex types offer every non-abstract subtype, including the type itself; if
                // all are abstract the count is zero and nothing is added.
                if (!schemaElement.Type.HasSimpleContent)
                { schemaTypes = schemaElement.Type.GetSubTypesIncludingSelf().Where(t => !t.IsAbstract).ToList(); }

                // Example: a declared type with two concrete subtypes gives three types, so an
                // inheritance structure is built instead of one object.
                var hasInheritance = schemaTypes.Count > 1;
                if (hasInheritance)
                { AddChildrenForInheritance(container, schemaElement, schemaTypes, result); }
                else if (schemaTypes.Count == 1)
                {
                    var elementPath = container.Path.AddStep(schemaElement.XmlQualifiedName);
                    var element = new Element(container, ElementType.Object, elementPath, schemaElement, schemaTypes[0], container.IsImport);

                    result.Add(element);
                }
            }
            else
            {
                var elementPath = container.Path.AddStep(schemaElement.XmlQualifiedName);
                var childElement = new Element(container, ElementType.Value, elementPath, null, schemaElement.Type, schemaElement.MinOccurs, schemaElement.MaxOccurs, schemaElement.Nillable, schemaElement.MaxLength, schemaElement.Type.SimpleType, isAttribute: false, isDefaultContent: false, isOnlineHelpPandP: false);

                result.Add(childElement);
                // The same container is kept but the child's path is used, so attributes of the
                // inlined element become further values of that object, pathed beneath the
                // element.
                AddChildElementsForType(schemaElement.Type, container, elementPath, result);
            }
        }

        private static void AddChildrenForInheritance(Element container, SchemaElement schemaElement, IEnumerable<SchemaType> schemaTypes, IList<Element> result)
        {
            IEnumerable<Element> children;
            // Import adds one object per subtype directly under the container; export groups them
            // under an inheritance node that shares the container's path.
            if (container.IsImport)
            {
                children = schemaTypes.Select(schemaType => 
                {
                    var elementPath = BuildPath(container, schemaElement, schemaType);
                    return new Element(container, ElementType.Object, elementPath, schemaElement, schemaType, isImport: true);
                });

                result.AddRange(children);
            }
            else
            {
                var inheritance = new Element(container, ElementType.Inheritance, container.Path, schemaElement, isImport: false);
                
                children = schemaTypes.Select(schemaType =>
                {
                    var elementPath = BuildPath(inheritance, schemaElement, schemaType);
                    return new Element(inheritance, ElementType.Object, elementPath, schemaElement, schemaType, isImport: false);
                });

                inheritance.Children.AddRange(children);
                result.Add(inheritance);
            }
        }

        /// <summary>
        /// The declared type gets XmlQualifiedName.Empty as its second name, while each derived
        /// type adds its own type name, giving the alternatives distinct paths under the same
        /// element name.
        /// </summary>
        private static ElementPath BuildPath(Element container, SchemaElement schemaElement, SchemaType schemaType)
        {
            var bareXmlQName = XmlQualifiedName.Empty;
            if (!ReferenceEquals(schemaElement.Type, schemaType))
            {
                bareXmlQName = schemaType.XmlQualifiedName;
            }

            return container.Path.AddStep(schemaElement.XmlQualifiedName, bareXmlQName);
        }

        private static void CollectChildren(SchemaType type, bool isImport, List<SchemaAttribute> attributes, List<SchemaElement> schemaElements)
        {
            // Only extension inherits base content; a restriction-derived type contributes just
            // its own declarations. Recursing first places base members before derived ones.
            if ((type.BaseType != null) && (type.DerivedBy == SchemaDerivation.Extension))
            {
                CollectChildren(type.BaseType, isImport, attributes, schemaElements);
            }

            attributes.AddRange(type.Attributes.Where(attribute => attribute.Use != SchemaAttributeUse.Prohibited));
            if (type.Group == null)
            {
                return;
            }

            // The import flag is inverted because resolution is written in terms of export.
            var resolvedSchemaElements = GetResolvedSchemaElements(type.Group, !isImport);
            schemaElements.AddRange(resolvedSchemaElements);
        }

        private static IEnumerable<SchemaElement> GetResolvedSchemaElements(SchemaElement schemaElement, bool isExport)
        {
            // An element that may occur zero times at most is dropped along with its whole
            // subtree.
            if (schemaElement.MaxOccurs == 0)
            {
                return new List<SchemaElement>();
            }

            // Value elements are always returned as themselves; a choice stays whole only for
            // export, where AddChildrenForChoice builds its node.
            if (schemaElement.ElementType == ElementType.Value
                ||(isExport && schemaElement.ElementType == ElementType.Choice))
            {
                return ListUtil.New(schemaElement);
            }

            // For export any other group that is not a sequence yields nothing; for import every
            // group, choices included, is descended into and flattened to its leaf elements.
            if (isExport && schemaElement.ElementType != ElementType.Sequence)
            {
                return new List<SchemaElement>();
            }

            var result = new List<SchemaElement>();
            foreach (var element in schemaElement.Children)
            {
                var elements = GetResolvedSchemaElements(element, isExport);
                result.AddRange(elements);
            }

            return result;
        }
    }
}
