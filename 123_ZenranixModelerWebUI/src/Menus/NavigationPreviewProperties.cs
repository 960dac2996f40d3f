/*
 * Builds a read-only preview of the menu items a chosen user role can see. It shows them as a grid
 * with one row per visible item, and each caption sits in the column for its depth. The
 * constructor sorts the project's roles by name, selects the first one and precomputes the rows.
 * Picking another role in the combo box replaces the selection and rebuilds the rows. The grid
 * reads the current rows through a delegate and takes its column count from the deepest level
 * present when it is initialised.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Menus
{
    public class NavigationPreviewProperties : DefaultFormSpec
    {
        private readonly IMenuItemContainer itemContainer;

        /// <summary>
        /// This is a deferred query, so each enumeration re-reads and re-sorts the project's roles.
        /// </summary>
        private readonly IEnumerable<IUserRole> sortedUserRoles;

        private IUserRole selectedUserRole;

        private List<GridItem> gridItems;

        public NavigationPreviewProperties(IMenuItemContainer itemContainer)
        {
            this.itemContainer = itemContainer;
            this.sortedUserRoles = from u in itemContainer.GetProject().Security.UserRoles
                orderby u.Name
                select u;
            // This is null when the project has no roles, and the grid then stays empty.
            this.selectedUserRole = this.sortedUserRoles.FirstOrDefault();
            this.UpdateGridItems();
        }

        public override string Title
        {
            get
            {
                return "Role-Based View";
            }
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            var valueList = KeyValueList.FromList<IUserRole>(sortedUserRoles, u => u.Name);

            GroupBoxSpec grp2 = grp.AddGroupBox("Role-based view");
            grp2.AddComboBox("User role", valueList.Values, valueList.FindKey).Get(() => selectedUserRole).Set(delegate (IUserRole v)
            {
                selectedUserRole = v;
                UpdateGridItems();
            });

            // With no role selected, the caption is just "Navigation".
            string gridCaption = "Navigation" + ((selectedUserRole == null) ? "" : selectedUserRole.Name);
            grp2.AddGrid(gridCaption, () => gridItems, InitGrid, 480);
        }

        private void UpdateGridItems()
        {
            gridItems = CreateItems(selectedUserRole, itemContainer);
        }

        private static List<GridItem> CreateItems(IUserRole userRole, IMenuItemContainer container)
        {
            var ret = new List<GridItem>();
            if (userRole == null)
            {
                return ret;
            }
            AddItems(userRole, ret, 1, container);
            return ret;
        }

        /// <summary>
        /// Items are added depth-first, parent before children: a visible A with a visible child B
        /// gives rows (1, A) then (2, B). Children of a hidden item are never visited, so they stay
        /// out of the preview even if their own action would allow the role.
        /// </summary>
        private static void AddItems(IUserRole userRole, List<GridItem> gridItems, int level, IMenuItemContainer container)
        {
            foreach (MenuItem item in container.Items)
            {
                if (CanSeeItem(userRole, item))
                {
                    gridItems.Add(new GridItem(level, item.Caption));
                    AddItems(userRole, gridItems, level + 1, item);
                }
            }
        }

        private static bool CanSeeItem(IUserRole userRole, MenuItem item)
        {
            var rolesIds = item.Action.GetAllowedRoles();
            // A null role list means the action is unrestricted. userRole is non-null here because
            // CreateItems returns early on null.
            return rolesIds == null || rolesIds.Contains(userRole.Identifier);
        }

        private void InitGrid(IEtoGridConfig<GridItem> config)
        {
            config.FullRowSelect = false;
            config.MultiSelect = true;
            config.EnableSort = false;
            // Empty rows give zero and therefore no columns; rows reaching level 3 give columns
            // Level 1 to Level 3.
            var maxLevel = this.gridItems.Count == 0 ? 0 : this.gridItems.Max(i => i.Level);
            for (int i = 0; i < maxLevel; i++)
            {
                // Copied on each iteration because the for-loop variable i is shared, so a lambda
                // capturing it would see maxLevel for every column.
                var level = i + 1;
                config.AddTextColumn("Level " + level, 10, item => item.GetNameForLevel(level));
            }
        }

        [DebuggerDisplay("GridItem {Name} (Level {Level})")]
        private class GridItem
        {
            public GridItem(int level, string name)
            {
                this.Level = level;
                this.Name = name;
            }

            public int Level { get; }

            private string Name { get; }

            public string GetNameForLevel(int level)
            {
                // Returns a blank outside the item's own column, which lays the captions out
                // stepwise by depth.
                return level == Level ? Name : "";
            }
        }
    }
}
