using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.DomainModels.Refs;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SortBars
{
    /// <summary>
    /// Something that sorts the objects it retrieves (a data source of a grid or list view).
    /// </summary>
    public interface IGridSortBarContainer : IEntityContainer
    {
        GridSortBar SortBar { get; }
    }

    /// <summary>
    /// The sort order of a data source: attributes of its entity (or over references), each
    /// ascending or descending, the first sorting first.
    /// </summary>
    [ModelClass("Forms", "GridSortBar", SdkName = "Pages$GridSortBar")]
    public sealed class GridSortBar : DocumentObject<IGridSortBarContainer>
    {
        private readonly UndoAwareList<GridSortItem> sortItems;

        public GridSortBar(IGridSortBarContainer container) : base(container)
        {
            sortItems = new UndoAwareList<GridSortItem>(this);
        }

        [ModelProperty("SortItems", RetentionType.Owned, SdkName = "sortItems")]
        public IList<GridSortItem> DbSortItems => sortItems;

        public IEnumerable<GridSortItem> SortItems => sortItems;

        public void AddSortItem(GridSortItem item)
        {
            sortItems.Add(item);
            item.Container = this;
        }

        public void RemoveSortItem(GridSortItem item)
        {
            sortItems.Remove(item);
        }

        public void Clear()
        {
            sortItems.Clear();
        }

        /// <summary>
        /// Checks each item; with forbidCalculatedAttributes, sorting on a calculated attribute is
        /// reported (the database cannot sort on it).
        /// </summary>
        public void Check(IProblems problems, bool? forbidCalculatedAttributes = null)
        {
            foreach (var item in sortItems)
                item.Check(problems, forbidCalculatedAttributes == true);
        }

        /// <summary>
        /// The same, with the problems shown at the given location (e.g. the sort order property
        /// of the element that holds the bar).
        /// </summary>
        public void Check(IProblems problems, bool forbidCalculatedAttributes, ILocation location)
        {
            foreach (var item in sortItems)
                item.Check(problems, forbidCalculatedAttributes, location);
        }

        /// <summary>
        /// Writes the sort order as the client reads it: [["Attribute", "asc"], ...].
        /// </summary>
        public void WriteSortArrayProperty(JsonWriter writer)
        {
            writer.WritePropertyName("sort");
            writer.WriteStartArray();
            foreach (var item in sortItems.Where(i => i.AttributePath != null))
                WriteSortItem(writer, item.AttributePath.GetClientPath(Container.EntityId.ApplyResolve(this)), item.SortDirection);
            writer.WriteEndArray();
        }

        /// <summary>
        /// The same with the given attribute first (ascending), e.g. the caption attribute of a
        /// reference selector, then the items.
        /// </summary>
        public void WriteSortArrayProperty(JsonWriter writer, string propertyName, AttributePath firstAttribute)
        {
            var entity = Container.EntityId.ApplyResolve(this);
            writer.WritePropertyName(propertyName);
            writer.WriteStartArray();
            WriteSortItem(writer, firstAttribute.GetClientPath(entity), SortDirection.Ascending);
            foreach (var item in sortItems.Where(i => i.AttributePath != null))
                WriteSortItem(writer, item.AttributePath.GetClientPath(entity), item.SortDirection);
            writer.WriteEndArray();
        }

        private static void WriteSortItem(JsonWriter writer, string clientPath, SortDirection direction)
        {
            writer.WriteStartArray();
            writer.WriteValue(clientPath);
            writer.WriteValue(direction == SortDirection.Descending ? "desc" : "asc");
            writer.WriteEndArray();
        }

        public override string ToString()
        {
            return string.Join(", ", sortItems.Select(item => item.ToString()));
        }
    }

    /// <summary>
    /// One attribute a data source sorts on, and the direction.
    /// </summary>
    [ModelClass("Forms", "GridSortItem", SdkName = "Pages$GridSortItem")]
    public sealed class GridSortItem : DocumentObject<GridSortBar>
    {
        private readonly UndoAware<AttributeRef> _attributeRef;
        private readonly UndoAware<SortDirection> _sortDirection;

        public GridSortItem(GridSortBar container, [NotNull] AttributePath attributePath, SortDirection sortDirection) : base(container)
        {
            _attributeRef = new UndoAware<AttributeRef>(this, null);
            _sortDirection = new UndoAware<SortDirection>(this, sortDirection);
            UndoManager.JustDo(this, () => AttributeRef = attributePath.ToRef(this));
        }

        [UsedImplicitly]
        private GridSortItem(GridSortBar container) : base(container)
        {
            _attributeRef = new UndoAware<AttributeRef>(this, null);
            _sortDirection = new UndoAware<SortDirection>(this, SortDirection.Ascending);
        }

        [ModelProperty("AttributeRef", RetentionType.Owned, SdkName = "attributeRef")]
        public AttributeRef AttributeRef
        {
            get { return _attributeRef.Value; }
            set
            {
                _attributeRef.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        [CanBeNull]
        public AttributePath AttributePath => AttributeRef?.ToPath();

        [ModelProperty("SortDirection", RetentionType.Persistent, SdkName = "sortDirection")]
        public SortDirection SortDirection
        {
            get { return _sortDirection.Value; }
            set { _sortDirection.Value = value; }
        }

        public SortDirection SortOrder => SortDirection;

        internal void Check(IProblems problems, bool forbidCalculatedAttributes, ILocation location = null)
        {
            var attribute = AttributePath?.Resolve(this);
            if (attribute == null)
            {
                At(problems.LegacyAddError("The attribute to sort on does not exist."), location);
                return;
            }
            if (forbidCalculatedAttributes && attribute.IsCalculated)
                At(problems.LegacyAddError("Sorting on calculated attribute '{0}' is not supported.", attribute.Name), location);
        }

        /// <summary>
        /// A problem stands at the given location, else at this item.
        /// </summary>
        private IProblem At(IProblem problem, ILocation location)
        {
            return location == null ? problem.At(this) : problem.At(location);
        }

        public override string ToString()
        {
            return (AttributePath?.GetDescription() ?? "(none)") + " (" + SortDirection.ToString().ToLowerInvariant() + ")";
        }
    }
}
