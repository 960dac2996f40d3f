/*
 * Shows one module's roles as a checked list of names and keeps a list of role identifiers that
 * matches the checked items. It raises SelectionChanged each time that list is rebuilt. Init must
 * run first, because filling the list and building identifiers both read the module it stores. A
 * user click goes through the ItemCheck handler. SetSelection and the select-all box instead check
 * items with that handler detached, then rebuild the selection once themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Security
{
    /// <summary>
    /// Control to display module roles and allow selection.
    /// </summary>
    public partial class ModuleRoleSelectorControl : UserControl
    {
        public event Action SelectionChanged;

        private IModule module;
        private List<ModuleRoleIdentifier> _selection;

        public ModuleRoleSelectorControl()
        {
            InitializeComponent();
            _selection = new List<ModuleRoleIdentifier>();
        }

        public void Init(IModule _module, IEnumerable<ModuleRoleIdentifier> initialSelection, bool editable)
        {
            module = _module;
            FillList();
            // A null initial selection leaves every item unchecked and raises no SelectionChanged
            // here.
            if (initialSelection != null)
                SetSelection(initialSelection);
            lstUserRoles.Enabled = editable;
            chkSelectAll.Enabled = editable;
        }

        private void FillList()
        {
            // Items hold bare role names in name order, and identifiers are later rebuilt from
            // these strings with the module's identifier.
            foreach (ModuleRole moduleRole in module.ModuleSecurity.ModuleRolesSorted)
                lstUserRoles.Items.Add(moduleRole.Name);
        }

        public void SetSelection(IEnumerable<ModuleRoleIdentifier> selection)
        {
            // Detaching the handler stops each SetItemChecked call from rebuilding the selection
            // and firing SelectionChanged once per item. Matching compares names only, and names
            // that match no item are ignored.
            lstUserRoles.ItemCheck -= lstUserRoles_ItemCheck;
            HashSet<string> selected = selection.Select(id => id.Name).ToSet();
            for (int i = 0; i < lstUserRoles.Items.Count; i++)
                lstUserRoles.SetItemChecked(i, selected.Contains((string)lstUserRoles.Items[i]));
            lstUserRoles.ItemCheck += lstUserRoles_ItemCheck;
            UpdateSelectAllCheckBox(lstUserRoles.CheckedItems.Count);
            UpdateSelection();
            RaiseSelectionChanged();
        }

        public ReadOnlyList<ModuleRoleIdentifier> Selection
        {
            get { return _selection.ReadOnly(); }
        }

        private void UpdateSelection()
        {
            List<ModuleRoleIdentifier> sel = new List<ModuleRoleIdentifier>();
            foreach (string s in lstUserRoles.CheckedItems)
                sel.Add(new ModuleRoleIdentifier(module.Identifier, s));
            _selection = sel;
        }

        private void RaiseSelectionChanged()
        {
            if (SelectionChanged != null)
                SelectionChanged();
        }

        private void lstUserRoles_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            int numChecked = 0;
            List<ModuleRoleIdentifier> sel = new List<ModuleRoleIdentifier>();
            for (int i = 0; i < lstUserRoles.Items.Count; i++)
            {
                // ItemCheck fires before the item's state changes, so the clicked item's state
                // comes from e.NewValue rather than GetItemChecked. Example: if A is checked and B
                // unchecked, clicking B counts 2, not 1.
                bool bChecked = e.Index == i ? e.NewValue == CheckState.Checked : lstUserRoles.GetItemChecked(i);
                if (bChecked)
                {
                    numChecked++;
                    sel.Add(new ModuleRoleIdentifier(module.Identifier, (string)lstUserRoles.Items[i]));
                }
            }
            UpdateSelectAllCheckBox(numChecked);
            _selection = sel;
            RaiseSelectionChanged();
        }

        /// <summary>
        /// Example: with 5 items, 0 checked gives Unchecked, 5 gives Checked and 3 gives
        /// Indeterminate. An empty list gives Unchecked.
        /// </summary>
        private void UpdateSelectAllCheckBox(int numChecked)
        {
            if (numChecked == 0)
                chkSelectAll.CheckState = CheckState.Unchecked;
            else if (numChecked == lstUserRoles.Items.Count)
                chkSelectAll.CheckState = CheckState.Checked;
            else
                chkSelectAll.CheckState = CheckState.Indeterminate;
        }

        private void chkSelectAll_Click(object sender, EventArgs e)
        {
            lstUserRoles.ItemCheck -= lstUserRoles_ItemCheck;
            // The box has already toggled when Click fires, so its new state decides whether every
            // item gets checked or unchecked.
            bool check = chkSelectAll.Checked;
            for (int i = 0; i < lstUserRoles.Items.Count; ++i)
                lstUserRoles.SetItemChecked(i, check);
            lstUserRoles.ItemCheck += lstUserRoles_ItemCheck;
            UpdateSelection();
            RaiseSelectionChanged();
        }
    }
}
