/*
 * Builds a tool bar for collection views with optional expand-all and collapse-all buttons and an
 * optional search box, and exposes that search box through a CollectionToolBarViewModel.
 * FocusSearchBox moves focus to the search box when there is one.
 */
using System.Windows.Input;
using Eto.Forms;
using Zenranix.Modeler.Controls.Search;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Controls.ToolBar {
    public class CollectionToolBar : ToolBar {
        public CollectionToolBarViewModel ViewModel { get; }

        public CollectionToolBar(bool includeSearchBox, ICommand collapseAllCommand = null, ICommand expandAllCommand = null) {
            // Left items are inserted in call order, so Expand All sits before Collapse All.
            if (expandAllCommand != null) {
                AddButton(EtoIcons.ExpandAll, expandAllCommand, toolTip: "Expand All", alignment: ToolBarItemAlignment.Left);
            }

            if (collapseAllCommand != null) {
                AddButton(EtoIcons.CollapseAll, collapseAllCommand, toolTip: "Collapse All", alignment: ToolBarItemAlignment.Left);
            }

            if (includeSearchBox) {
                AddSeparatorIfNecessary(ToolBarItemAlignment.Left);
                ViewModel = new(AddSearchBox("Search…", ToolBarItemAlignment.Left, ThrottlingTimeout.Default));
            }
            else {
                // ViewModel is set on both branches, so it is never null; only its search box may
                // be absent.
                ViewModel = new(null);
            }
        }


        /// <summary>
        /// Returns false, and moves no focus, when the bar was built without a search box.
        /// </summary>
        public bool FocusSearchBox() {
            if (ViewModel.SearchBoxViewModel != null) {
                Focus(ViewModel.SearchBoxViewModel);
            }

            return ViewModel.SearchBoxViewModel != null;
        }
    }
}
