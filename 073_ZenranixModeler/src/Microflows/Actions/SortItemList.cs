    /*
     * Holds an undo-aware ordered list of sort items for its container and builds the grid that
     * edits them. The entity is read from the container; creating a rule resolves it, lets the
     * user pick an attribute from its member tree and appends an ascending SortItem. Check adds
     * one error for each item whose IsValid fails, all attached to the list itself.
     */
    using System.Collections.Generic;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.DomainModels;
    using Zenranix.Modeler.DomainModels.Paths;
    using Zenranix.Modeler.Storage;
    using Zenranix.Modeler.UIFramework;
    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Controls.Grids;
    using Zenranix.Modeler.Utility.Trees;
using Zenranix.Modeler.Undo;
namespace Zenranix.Modeler.Microflows.Actions
{
    [ModelClass("Microflows", "SortingsList")]
    public class SortItemList : DocumentObject<ISortingsListContainer>
    {
        
        private readonly UndoAwareList<SortItem> items;

        public SortItemList(ISortingsListContainer container)
            : base(container)
        {
            items = new UndoAwareList<SortItem>(this, false);
        }

        [ModelProperty("Sortings", RetentionType.Document)]
        public UndoAwareList<SortItem> Items
        {
            get
            {
                return items;
            }
        }

        /// <summary>
        /// Not stored here; it always follows the container's current entity.
        /// </summary>
        public Identifier<IEntity> EntityId
        {
            get
            {
                return Container.EntityId;
            }
        }

        public void Check(IProblems problems) 
        {
            foreach (SortItem item in Items)
            {
                Result result = item.IsValid();
                ProblemsUtil.AddErrorIfFailed(problems, result).At(this);
            }
        }

        public GridSpec<SortItem> CollectControls(IGroup grp)
        {
            return grp.AddGrid("Sorting", () => Items, InitSortingGrid, 128).ShowLabel(false);            
        }

        /// <summary>
        /// Only the sort-order column gets a setter; the move buttons reorder Items directly, and
        /// deletion goes through DeleteSortingRules.
        /// </summary>
        private void InitSortingGrid(IEtoGridConfig<SortItem> config)
 		{
 			config.AddTextColumn("Attribute", 50, r => r.AttributeAsString);
 			config.AddDropDownEnumColumn<SortOrderEnum>("Sort order", 50, r => r.SortOrder).Set((retrieveSorting, sortOrder) => retrieveSorting.SortOrder = sortOrder);
 			config.AddToolNewButton(this.CreateSortingRule);
 			config.AddToolDeleteManyButton(rules => this.DeleteSortingRules(rules.ToList()));
 		    config.AddToolSeparator();
 		    config.AddToolMoveUpButton(Items.MoveUp);
 		    config.AddToolMoveDownButton(Items.MoveDown);
 		}

        /// <summary>
        /// Returns null when no entity is set, when it no longer resolves, or when the selection is
        /// cancelled; only the first two cases show an error. A new rule starts Ascending and is
        /// appended at the end.
        /// </summary>
        private SortItem CreateSortingRule()
        {
            SortItem item = null;
            var entityId = this.EntityId;
            if (entityId == null)
            {
                Dialogs.Error("Please select an entity.");
                return null;
            }
            var entity = entityId.Resolve<IEntity>(this);
            if (entity == null)
            {
                Dialogs.Error("The selected entity does not exist anymore. Please select an existing entity.");
                return null;
            }
            // The member tree uses the container's MemberTreeConfig and is wrapped in a
            // one-element list for the selector.
            var config = Container.MemberTreeConfig;
            var tree = ListUtil.New<Zenranix.Modeler.Controls.Tree.Node>(entity.GetMemberTree(null, config));
            var attribute = CommonSelectors.Select<AttributePath>("Select Attribute To Sort On", tree);
            if (attribute.HasValue)
            {
                item = new SortItem(this, attribute.Value, SortOrderEnum.Ascending);
                this.Items.Add(item);
            }
            return item;
        }

        /// <summary>
        /// Removes every item that appears in the selection.
        /// </summary>
        private void DeleteSortingRules(List<SortItem> selectedSortings)
        {
            ListUtil.RemoveAll<SortItem>(Items, selectedSortings.Contains);
        }
    }
}
