/*
 * Builds the sort-order editor of a GridSortBar as a grid of sort items. Each row shows the item's
 * attribute description and a dropdown that writes its SortDirection back. Tool buttons add an
 * item chosen from the entity's member tree, remove one through the sort bar, or move one within
 * DbSortItems. Grid rows are read from Element.SortItems, and moves change DbSortItems directly.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SortBars
{
    /// <summary>
    /// Editor of a sort order: the attributes to sort on (of the data source's entity, or over a
    /// reference), each ascending or descending, the first sorting first.
    /// </summary>
    public class GridSortBarForm : CommonForm<GridSortBar>
    {
        public GridSortBarForm(GridSortBar sortBar)
            : base(sortBar)
        {
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            // The row source is a lambda, so the grid rereads SortItems into a fresh list rather
            // than holding one list.
            grp.AddGrid<GridSortItem>("Sort order", () => Element.SortItems.ToList(), InitGrid, 200)
                .Get(() => Element.ToString())
                .Resizable();
        }

        private void InitGrid(Controls.Grids.IEtoGridConfig<GridSortItem> config)
        {
            // Add, remove and move tools; moves use an offset of -1 for up and +1 for down.
            config.AddToolAddButton(AddSortItem);
            config.AddToolRemoveButton(item => Element.RemoveSortItem(item));
            config.AddToolMoveUpButton(item => MoveSortItem(item, -1));
            config.AddToolMoveDownButton(item => MoveSortItem(item, 1));

            // Items whose path is null are shown as "(unknown)".
            config.AddTextColumn("Attribute", 70, item => item.AttributePath?.GetDescription() ?? "(unknown)");
            config.AddDropDownEnumColumn<SortDirection>("Sort direction", 30, item => item.SortDirection)
                .Set((item, direction) => item.SortDirection = direction);
        }

        /// <summary>
        /// Attributes of the entity and of the entities it refers to (one reference deep) can be
        /// sorted on; a new item sorts ascending.
        /// </summary>
        private GridSortItem AddSortItem()
        {
            // The entity comes from the sort bar's container. With no EntityId, or one that no
            // longer resolves, the user is told and no item is made.
            var entity = Element.Container.EntityId?.Resolve(Element);
            if (entity == null)
            {
                Dialogs.Info("Select an entity first.");
                return null;
            }

            // The tree offers the entity's attributes, plus the attributes of entities reached
            // over associations of type Reference.
            var config = new MemberTreeConfig
            {
                IncludeAttributes = true,
                AllowedAssociationTypes = AllowedAssociationType.Reference,
                AssociatedConfig = new MemberTreeConfig { IncludeAttributes = true }
            };
            var selection = CommonSelectors.Select<AttributePath>("Select attribute", ListUtil.New(entity.GetMemberTree(null, config)), null, false);
            // A cancelled dialog or an empty choice adds nothing.
            if (!selection.HasValue || selection.Value == null)
            {
                return null;
            }

            // New items sort ascending and are appended, so they sort after all existing items.
            var item = new GridSortItem(Element, selection.Value, SortDirection.Ascending);
            Element.AddSortItem(item);
            return item;
        }

        private void MoveSortItem(GridSortItem item, int offset)
        {
            // An item not in the list (index -1) or a move past either end is ignored. With three
            // items, moving index 0 up gives -1 and does nothing, and moving index 1 down gives 2
            // and is allowed.
            var index = Element.DbSortItems.IndexOf(item);
            var newIndex = index + offset;
            if (index < 0 || newIndex < 0 || newIndex >= Element.DbSortItems.Count)
            {
                return;
            }
            // After RemoveAt the list is one shorter. A valid newIndex is then at most the new
            // count, which Insert accepts, so index 1 moving down in three items is reinserted at
            // 2, the end.
            Element.DbSortItems.RemoveAt(index);
            Element.DbSortItems.Insert(newIndex, item);
        }
    }
}
