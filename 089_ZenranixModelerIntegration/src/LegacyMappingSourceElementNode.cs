/*
 * A tree node that shows a mapping source element and its children. An array shows only its first
 * child, and other elements show every child that is a mapping source element. A wrapper whose
 * parent array carries an error message, such as the mixed-primitive message, fails the import
 * check, and two nodes compare equal when their elements share a full path.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Integration
{
	public class LegacyMappingSourceElementNode : LegacyElementNode
	{
		public LegacyMappingSourceElementNode(LegacyElementNode parent, IElement element, bool isImport) :
			base(parent, element, isImport)
		{
		}

		public LegacyMappingSourceElementNode(IElement element, bool isImport) : this(null, element, isImport)
		{
		}

		private IMappingSourceElement MappingSourceElement => Element as IMappingSourceElement;

		protected override bool CanCheckForImportInternal(IList<string> messages)
		{
			// The parent array's error is reported and import of the wrapper is refused.
			if (Element.ElementType == ElementType.Wrapper && !string.IsNullOrEmpty(Element.ParentElement.ErrorMessage))
			{
				messages.Add(Element.ParentElement.ErrorMessage);
				return false;
			}

			return true;
		}

		protected override IList<LegacyElementNode> CreateChildren()
		{
			if (MappingSourceElement == null)
			{
				return new List<LegacyElementNode>();
			}

			if (MappingSourceElement.IsArray)
			{
				// Only the first child is shown; an array without children yields no nodes.
				return Element.CachedChildren.Any() ? new List<LegacyElementNode> {new LegacyMappingSourceElementNode(this, Element.CachedChildren[0] as IMappingSourceElement, IsImport)} : new();
			}

			return Element.CachedChildren.OfType<IMappingSourceElement>()
				.Select(c => new LegacyMappingSourceElementNode(this, c, IsImport)).ToList<LegacyElementNode>();
		}

		public override bool Compare(LegacyNodeViewModel other)
		{
			// A node of another type, or one without an element, never compares equal.
			var otherNode = (other as LegacyMappingSourceElementNode)?.Element;
			if (otherNode == null)
			{
				return false;
			}

			return this.Element?.Path?.FullPath == otherNode.Path?.FullPath;
		}
	}
}
