/*
 * Supplies the top level of an element tree from one of two sources: a single existing element
 * node, or a schema whose elements each become a new node. The expand, collapse and check
 * operations pass straight through to the root node.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Integration.XmlSchemas;

namespace Zenranix.Modeler.Integration
{
	public class ElementTree
	{
		private readonly Schema schema;
		private readonly ElementNode rootNode;

		public ElementTree(ElementNode rootNode)
		{
			this.rootNode = rootNode;
		}
		
		/// <summary>
		/// Built this way, the tree keeps the schema, and Children then lists its elements instead
		/// of rootNode.
		/// </summary>
		public ElementTree(Schema schema)
		{
			this.schema = schema;
		}
		
		public ElementNode RootNode
		{
			get { return rootNode; }
		}

		public IEnumerable<ElementNode> Children
		{
			get {
				// A new list is built on every read, so with a schema each read creates fresh
				// Element copies and fresh ElementNode objects.
				var list = new List<ElementNode>();

				if (schema == null) {
					list.Add(rootNode);
					return list;
				}

				foreach (var schemaElement in schema.Elements)
				{
					// Copy to an Element, as simple ISchemaElement object are not supported by the TreeSelectControl:
					var element = new Element(schemaElement, false);
					list.Add(new ElementNode(element));
				}
				return list;
			}
		}

		public void ExpandRecursively(bool compareElements)
		{
			rootNode.ExpandRecursively(compareElements);
		}

		public void ExpandCheckedNodes()
		{
			rootNode.ExpandCheckedNodes();
		}

		public void CollapseAll()
		{
			rootNode.CollapseAll();
		}

		public void CheckAllExpanded()
		{
			rootNode.CheckAllExpanded();
		}
		
		public void CheckAll(bool value)
		{
			rootNode.CheckAll(value);
		}
	}
}
