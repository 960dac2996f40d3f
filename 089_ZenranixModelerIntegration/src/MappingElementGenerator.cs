using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Brings the mapping elements of a mapping (or of an implicit mapping of a REST body or
    /// response) in line with the elements selected in a schema tree. Elements that stay selected
    /// keep their mapping element and with it the settings made on it (entity, attribute, key,
    /// handling); elements no longer selected lose theirs; newly selected ones get a new one.
    /// </summary>
    public class MappingElementGenerator
    {
        private readonly IRootMappingElementContainer container;

        public MappingElementGenerator(IRootMappingElementContainer container)
        {
            this.container = container;
        }

        /// <summary>
        /// A schema element with the elements below it that are to be mapped.
        /// </summary>
        public sealed record TreeElement(IElement Element, List<TreeElement> Children)
        {
            /// <summary>
            /// Builds the tree of the nodes for which include holds. The included descendants of a
            /// node that is not included hang from the nearest included ancestor, as the elements
            /// in between only group them.
            /// </summary>
            public static TreeElement ToTreeElement<T>(T root, Func<T, IElement> element, Func<T, IEnumerable<T>> children, Func<T, bool> include)
            {
                return new TreeElement(element(root), CollectChildren(root, element, children, include));
            }

            private static List<TreeElement> CollectChildren<T>(T node, Func<T, IElement> element, Func<T, IEnumerable<T>> children, Func<T, bool> include)
            {
                var result = new List<TreeElement>();
                foreach (var child in children(node) ?? Enumerable.Empty<T>())
                {
                    if (include(child))
                    {
                        result.Add(ToTreeElement(child, element, children, include));
                    }
                    else if (!element(child).IsValueType)
                    {
                        result.AddRange(CollectChildren(child, element, children, include));
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Maps the checked nodes of the tree below (and including) the given root node.
        /// </summary>
        public void CreateMappingElements(ElementNode rootNode)
        {
            if (rootNode == null)
                return;
            var tree = TreeElement.ToTreeElement(rootNode, n => n.Element, n => n.CachedChildren, n => n.IsChecked);
            CreateMappingElements(rootNode.IsChecked ? tree : null, rootNode.IsChecked ? null : tree.Children);
        }

        /// <summary>
        /// Maps the checked nodes of a legacy element tree below (and including) the given root
        /// node.
        /// </summary>
        public void LegacyCreateMappingElements(LegacyElementNode rootNode)
        {
            if (rootNode == null)
                return;
            var tree = TreeElement.ToTreeElement(rootNode, n => n.Element, n => n.CachedChildren, n => n.IsChecked);
            CreateMappingElements(rootNode.IsChecked ? tree : null, rootNode.IsChecked ? null : tree.Children);
        }

        /// <summary>
        /// Maps every element of the given tree.
        /// </summary>
        public void CreateMappingElements(TreeElement root)
        {
            CreateMappingElements(root, null);
        }

        /// <summary>
        /// Maps only the given root element, with none of the elements below it.
        /// </summary>
        public void CreateWithOnlyRootSelected(IElement rootElement)
        {
            if (rootElement == null)
                return;
            CreateMappingElements(new TreeElement(rootElement, new List<TreeElement>()));
        }

        private void CreateMappingElements(TreeElement root, List<TreeElement> roots)
        {
            var topLevel = root != null ? new List<TreeElement> { root } : roots ?? new List<TreeElement>();
            Synchronize(container, topLevel.Where(t => !t.Element.IsValueType).ToList());
            UpdateParameterMappingElements();
        }

        /// <summary>
        /// Makes the children of the container match the tree elements, recursively.
        /// </summary>
        private void Synchronize(IMappingElementContainer parent, IList<TreeElement> treeElements)
        {
            var wanted = new HashSet<IElementPath>(treeElements.Select(t => t.Element.Path));
            foreach (var child in parent.GetChildren().ToList())
            {
                if (!child.Path.IsParameterPath && !wanted.Contains(child.Path))
                {
                    // The implicit mapping of a REST body or response always holds one root (it refuses none): AddChild replaces it.
                    if (parent is ImplicitMappingResponseHandling || parent is ImplicitMappingBody)
                        continue;
                    parent.RemoveChild(child);
                }
            }

            foreach (var treeElement in treeElements)
            {
                var mappingElement = parent.FindChild(treeElement.Element.Path);
                if (mappingElement == null)
                {
                    // Values can only hang from an object element.
                    if (treeElement.Element.IsValueType && !(parent is IObjectMappingElement))
                        continue;
                    if (container.IsImport && treeElement.Element.IsValueType && !treeElement.Element.CanWrite)
                        continue;
                    mappingElement = MappingElementFactory.Create(parent, treeElement.Element, container.IsImport);
                    parent.AddChild(mappingElement);
                }

                if (mappingElement is IMappingElementContainer childContainer)
                {
                    Synchronize(childContainer, treeElement.Children);
                }
            }
        }

        /// <summary>
        /// An import mapping with a primitive parameter gets, on every top-level object element,
        /// a value element for the parameter (so it can be used as key); other mappings have none.
        /// </summary>
        public void UpdateParameterMappingElements()
        {
            var importMapping = container as IImportMapping;
            var parameterType = importMapping?.ParameterDataType;
            var wantsParameter = parameterType.HasValue && parameterType.Value.IsKnown && parameterType.Value.IsPrimitive;

            foreach (var rootElement in container.GetChildren().OfType<IObjectMappingElement>().ToList())
            {
                var parameterElements = rootElement.ValueChildren.Where(v => v.Path.IsParameterPath).ToList();
                if (!wantsParameter)
                {
                    foreach (var parameterElement in parameterElements)
                    {
                        rootElement.RemoveChild(parameterElement);
                    }
                    continue;
                }

                if (parameterElements.Count == 0)
                {
                    var parameterElement = new ImportValueMappingElement(rootElement)
                    {
                        JsonPath = ElementPath.MappingParameterPath,
                        XmlPath = ElementPath.MappingParameterPath
                    };
                    parameterElement.DataType = parameterType.Value;
                    rootElement.AddChild(parameterElement);
                }
                else
                {
                    foreach (var parameterElement in parameterElements.OfType<ValueMappingElement>())
                    {
                        parameterElement.DataType = parameterType.Value;
                    }
                }
            }
        }
    }
}
