/*
 * Represents JSON elements in the element tree, with the JSON icon and the element's original
 * value. Children come from the element's cached children, and each child keeps this node's import
 * flag. An array yields only its first child, while other elements yield all of their JSON
 * children. Nodes compare equal by full element path.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Integration
{
	public class JsonElementNode : ElementNode
	{
		public JsonElementNode(IElement element, bool isImport)
			: this(null, element, isImport)
		{
		}

		public JsonElementNode(ElementNode parent, IElement element, bool isImport)
			: base(parent, element, isImport)
		{
		}

		/// <summary>
		/// The as cast yields null for a non-JSON element, and OriginalValue and CreateChildren
		/// guard against that.
		/// </summary>
		private IJsonElement JsonElement => Element as IJsonElement;

		public override Image Image => Icons.Json;

		public string OriginalValue => JsonElement?.OriginalValue;
		
		protected override bool CanCheckForImportInternal(IList<string> messages)
		{
			// For a wrapper, the parent's error message is reported and blocks checking for
			// import; with an empty message the check passes.
			if (Element.ElementType == ElementType.Wrapper && !string.IsNullOrEmpty(Element.ParentElement.ErrorMessage))
			{
				messages.Add(Element.ParentElement.ErrorMessage);
				return false;
			}

			return true;
		}
		protected override IList<ElementNode> CreateChildren()
		{
			if (JsonElement == null)
				return new List<ElementNode>();
			if (JsonElement.IsArray)
			{
				// Only create one child for arrays, as other children would be duplicates (and maybe different structure anyway)
				if (!Element.CachedChildren.Any())
					return new List<ElementNode>();
				// The child is cast with as, so a non-JSON first child becomes a null element.
				return new ElementNode[] { new JsonElementNode(this, Element.CachedChildren[0] as IJsonElement, IsImport) };
			}
			// OfType drops non-JSON children here, unlike the array branch, which keeps a null
			// element.
			return Element.CachedChildren.OfType<IJsonElement>().Select(c => new JsonElementNode(this, c, IsImport)).ToList<ElementNode>();
		}

		public override bool Compare(NodeViewModel other)
		{
			// A non-JSON node or a null element gives false. Otherwise two nodes for the same path
			// in different trees compare equal, and so do two nodes whose paths are both null.
			var otherElement = (other as JsonElementNode)?.Element;
			if (otherElement == null)
				return false;
			return Element?.Path?.FullPath == otherElement.Path?.FullPath;
		}
	}
}
