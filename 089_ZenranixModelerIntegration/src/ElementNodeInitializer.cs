/*
 * Walks an element-node tree once for each root mapping element of the mapping document. A node is
 * expanded when that mapping element's path, or a nested object-mapping child's, starts with the
 * node's path. A node is checked when the mapping element finds a match for its path. Each checked
 * node that cannot be checked alone pulls in the nodes it requires, recursively.
 */
using System.Linq;

namespace Zenranix.Modeler.Integration
{
	public class ElementNodeInitializer
	{
		private readonly IMappingDocument mappingDocument;

		public ElementNodeInitializer(IMappingDocument mappingDocument)
		{
			this.mappingDocument = mappingDocument;
		}

		public void InitChecks(ElementNode rootElementNode)
		{
			foreach (var el in mappingDocument.RootMappingElements)
				InitChecks(rootElementNode, el);
		}

		private void InitChecks(ElementNode elementNode, IMappingElement rootMappingElement)
		{
			// Expands every node on the way down to a mapped descendant, not just the mapped node
			// itself.
			if (IsRelevantPath(rootMappingElement, elementNode.Element.Path))
				elementNode.SetIsExpanded(true);

			foreach (var child in elementNode.Children)
				InitChecks(child, rootMappingElement);

			// Runs after the children are visited, so descendants are checked before this node.
			if (rootMappingElement.FindMappingElement(elementNode.Element.Path) != null)
			{
				elementNode.IsChecked = true;
				AutoSelectRequiredParent(elementNode);
			}
		}

		private bool IsRelevantPath(IMappingElement mappingElement, IElementPath path)
		{
			if (mappingElement.Path.StartsWith(path))
				return true;
			if (!(mappingElement is IObjectMappingElement omel))
				return false;
			return omel.Children.Any(c => IsRelevantPath(c, path));
		}

		private void AutoSelectRequiredParent(ElementNode elementNode)
		{
			// If CanCheck(null) passes, nothing further is required and the chain of required
			// nodes stops here.
			if (elementNode.CanCheck(null))
				return;
			
			// An attribute that is not being imported needs its owning element, which is looked up
			// among this node's siblings; if no sibling matches, nothing is checked for it.
			if (elementNode.Element is IXmlElement xmlelement && xmlelement.IsXmlAttribute && !elementNode.IsImport)
			{
				var parentElement = xmlelement.GetAttributeParentElement();
				var parentElNode = elementNode.Siblings.FirstOrDefault(s => s.Element == parentElement);
				if (parentElNode != null)
				{
					parentElNode.IsChecked = true;
					AutoSelectRequiredParent(parentElNode);
				}
			}

			// Applies even after the attribute case, so both an owning element and a choice or
			// inheritance ancestor can end up checked.
			var xsiTypeAncestor = elementNode.GetAncestor(e => 
				e.Element.IsChoiceOrInheritanceType || e.Element.IsChoiceOrInheritanceOptionType);
			if (xsiTypeAncestor != null)
			{
				xsiTypeAncestor.IsChecked = true;
				AutoSelectRequiredParent(xsiTypeAncestor);
			}
		}
	}
}
