/*
 * Tree grid item that reports itself expandable from a flag given at construction, not from the
 * children it holds.
 */
using System.Diagnostics.CodeAnalysis;
using Eto.Drawing;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Tree
{
	internal class LazyTreeGridItem : TreeGridItem
	{
		/// <summary>
		/// Never changes after construction, even as children are added.
		/// </summary>
		private readonly bool hasChildren;

		public LazyTreeGridItem(Image preIcon, Image icon, string label, bool hasChildren)
			: base(preIcon, icon, label)
		{
			this.hasChildren = hasChildren;
		}

		[SuppressMessage("Semantics", "EPS06:Use non-generic types for type checking for better performance", Justification = "R#", Target = "M:Eto.Forms.TreeGridItem.op_Implicit(Eto.Forms.TreeGridItem)~Eto.Forms.ITreeGridItem")]
		public override bool Expandable => hasChildren;
	}
}
