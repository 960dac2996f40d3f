/*
 * Tree grid item that keeps the pre-icon, icon, label and excluded flag in Values slots 0 to 3
 * behind typed accessors. The lazy subtype reports whether it can expand from a flag given at
 * construction rather than from its loaded children.
 */
using Eto.Drawing;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Tree
{
    internal class MultiImageTreeGridItem : TreeGridItem
    {
        public MultiImageTreeGridItem(Image preIcon, Image icon, string label, bool excluded) :
            base(preIcon, icon, label, excluded)
        {
        }

        public Image PreIcon
        {
            // The slot order must match the base constructor arguments and the indices used by the
            // non-generic cell.
            get => (Image) Values[0];
            set => Values[0] = value;
        }

        public Image Icon
        {
            get => (Image) Values[1];
            set => Values[1] = value;
        }

        public string Label
        {
            get => (string) Values[2];
            set => Values[2] = value;
        }

        public bool Excluded
        {
            // Unboxing throws if slot 3 holds null or a value that is not a bool.
            get => (bool) Values[3];
            set => Values[3] = value;
        }
    }

    internal class LazyMultiImageTreeGridItem : MultiImageTreeGridItem
    {
        private readonly bool hasChildren;

        public LazyMultiImageTreeGridItem(Image preIcon, Image icon, string label, bool excluded, bool hasChildren) :
            base(preIcon, icon, label, excluded)
        {
            this.hasChildren = hasChildren;
        }

        public override bool Expandable => hasChildren;
    }
}
