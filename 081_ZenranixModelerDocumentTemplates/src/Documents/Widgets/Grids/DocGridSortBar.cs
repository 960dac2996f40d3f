using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DocumentTemplates.Documents.Widgets.Grids
{
    /// <summary>
    /// The sort order of a grid in a document template: attributes of the grid's entity, each
    /// ascending or descending, the first sorting first.
    /// </summary>
    [ModelClass("DocumentTemplates", "GridSortBar", SdkName = "DocumentTemplates$GridSortBar")]
    public sealed class DocGridSortBar : DocGridSortBarBox<MxGrid>
    {
        /// <summary>
        /// Attributes of the grid's entity itself or over references.
        /// </summary>
        private static readonly IAttributePathConfig SortAttributeConfig =
            new AttributePathConfigFromLegacy(new LegacyAttributePathConfig { PathType = PathAssociationType.Ref, AllowedTypes = new[] { typeof(IAttributeType) } });

        private readonly UndoAwareList<DocGridSortItem> sortItems;

        public DocGridSortBar(MxGrid container) : base(container)
        {
            sortItems = new UndoAwareList<DocGridSortItem>(this);
        }

        [ModelProperty("SortItems", RetentionType.Owned, SdkName = "sortItems")]
        public IList<DocGridSortItem> SortItems => sortItems;

        public void AddSortItem(DocGridSortItem item)
        {
            sortItems.Add(item);
            item.Container = this;
        }

        public void RemoveSortItem(DocGridSortItem item)
        {
            sortItems.Remove(item);
        }

        public void MoveUpSortItem(DocGridSortItem item)
        {
            var index = sortItems.IndexOf(item);
            if (index <= 0)
                return;
            sortItems.RemoveAt(index);
            sortItems.Insert(index - 1, item);
        }

        public void MoveDownSortItem(DocGridSortItem item)
        {
            var index = sortItems.IndexOf(item);
            if (index < 0 || index >= sortItems.Count - 1)
                return;
            sortItems.RemoveAt(index);
            sortItems.Insert(index + 1, item);
        }

        private IEntity GridEntity => Container.EntityPath?.EndPointId.ApplyResolve(this);

        /// <summary>
        /// Whether the grid can sort on the attribute (path) from its entity.
        /// </summary>
        public Result Accepts(AttributePath attributePath)
        {
            if (attributePath == null)
                return Result.Failure("No attribute is selected to sort on.");
            return AttributePathConfigUtil.CheckAttribute(SortAttributeConfig, this, attributePath, GridEntity);
        }

        /// <summary>
        /// The tree of attributes the grid can sort on; null (with the reason) when the grid has no
        /// entity.
        /// </summary>
        public List<Node> GetConnectorNodes(ref string disableReason)
        {
            var entity = GridEntity;
            if (entity == null)
            {
                disableReason = "Select an entity for the grid first.";
                return null;
            }
            return new List<Node> { SortAttributeConfig.BuildTree(entity, false, null) };
        }

        /// <summary>
        /// Opens the sort order of the grid for editing.
        /// </summary>
        public void EditSortItems()
        {
            using (var form = new SortOnForm(this))
                form.ShowDialog();
        }

        /// <summary>
        /// The height of the sort bar on the canvas: one line that lists the sort items.
        /// </summary>
        internal int ComputeHeight(Graphics graphics)
        {
            var height = (int)System.Math.Ceiling(graphics.MeasureString(ToString(), SystemFonts.DefaultFont).Height);
            rectangle.Height = height;
            return height;
        }

        internal void Check(IProblems problems)
        {
            foreach (var item in sortItems)
                item.Check(problems);
        }

        public override string ToString()
        {
            return "Sort order: " + (sortItems.Any() ? string.Join(", ", sortItems.Select(item => item.ToString())) : "(none)");
        }
    }
}
