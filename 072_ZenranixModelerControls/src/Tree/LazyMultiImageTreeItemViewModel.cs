using Eto.Drawing;

namespace Zenranix.Modeler.Controls.Tree
{
	/// <summary>
	/// View model for the <see cref="TreeHierarchyControl{TElement}"/>, with "other" image type, used when nodes are loaded lazily.
	/// </summary>
	internal class LazyMultiImageTreeItemViewModel : MultiImageTreeItemViewModel
	{
		private readonly bool hasChildren;

		/// <summary>
		/// The children are not loaded yet, so whether the node can be expanded is decided by the
		/// caller.
		/// </summary>
		public LazyMultiImageTreeItemViewModel(Image preIcon, Image icon, string label, bool excluded, bool hasChildren, string filterText) : base(preIcon, icon, label, excluded, filterText)
		{
			this.hasChildren = hasChildren;
		}

		/// <summary>
		/// This lets the expander show before any children exist.
		/// </summary>
		public override bool Expandable => hasChildren;
	}
}
