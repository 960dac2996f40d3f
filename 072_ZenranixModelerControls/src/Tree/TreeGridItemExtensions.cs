using System.Diagnostics.CodeAnalysis;
using Eto.Forms;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Controls.Tree
{
	public static class TreeGridItemExtensions
	{
		/// <summary>
		/// Returns null when the item is null, is not a TreeGridItem, or its Tag is not an INode of
		/// TElement.
		/// </summary>
		[CanBeNull]
		[SuppressMessage("ReSharper", "CanBeNull")]
		public static INode<TElement> GetNode<TElement>([CanBeNull] this ITreeGridItem item) where TElement : class
		{
			return (item as TreeGridItem)?.Tag as INode<TElement>;
		}

		/// <summary>
		/// Expands or collapses the item and keeps its node's view state in step.
		/// </summary>
		public static void SetExpanded<TElement>(this ITreeGridItem item, bool expanded) where TElement : class
		{
			item.Expanded = expanded;
			var node = item.GetNode<TElement>();
			if (node != null)
			{
				node.ViewState.UserExpanded = expanded;
			}
		}
	}
}
