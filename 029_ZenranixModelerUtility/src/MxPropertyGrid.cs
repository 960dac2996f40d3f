/*
 * A property grid that can select an entry by its label. SelectGridItem climbs from the current
 * selection to the root, searches the tree depth-first, expands the enclosing category and selects
 * the match.
 */
using System.Windows.Forms;

namespace Zenranix.Modeler.Utility {
	public class MxPropertyGrid : PropertyGrid {
		public MxPropertyGrid() {
		}

		private GridItem FindGridItem(
			string itemLabel,
			GridItem currentGridItem) {
			// Items with children are searched but never matched themselves; the first leaf with
			// an equal label in tree order wins, and null means none matched.
			foreach (GridItem child in currentGridItem.GridItems) {
				if (child.GridItems.Count > 0) {
					GridItem grandChild = FindGridItem(itemLabel, child);
					if (grandChild != null)
						return grandChild;

				} else if (child.Label == itemLabel)
					return child;
			}

			return null;
		}

		public void SelectGridItem(string itemLabel) {
			// A current selection is required, because the root is found by walking up from it.
			GridItem rootGridItem = SelectedGridItem;
			while (rootGridItem.Parent != null) {
				rootGridItem = rootGridItem.Parent;
			}

			GridItem gridItem = FindGridItem(itemLabel, rootGridItem);
			if (gridItem != null) {
				if (gridItem.Parent != null && gridItem.Parent.GridItemType == GridItemType.Category) {
					gridItem.Parent.Expanded = true;
				}
				SelectedGridItem = gridItem;
			}
		}
	}
}
