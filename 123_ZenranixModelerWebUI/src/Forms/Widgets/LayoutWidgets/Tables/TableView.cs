using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.GenericTable;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.Tables
{
	/// <summary>
	/// View of a table: a view per cell (a merged cell's view stands at every grid position it
	/// covers), a header bar per column above the cells and one per row to their left. The layout,
	/// painting and tasks are in TableViewUtil.
	/// </summary>
	public class TableView : ConditionallyVisibleWidgetView<Table>, IFormsContainerView, IParameterizedView
	{
		static TableView()
		{
			TableViewUtil.RegisterITable();
		}

		public TableView(IFormsContainerView container, Table widget)
			: base(container, widget)
		{
			CachedCellAreas = Element.GetCellAreas();
			TableViewUtil.Init(this);
		}

		/// <summary>
		/// The area of each cell as it was when the view was made; the cell views read their
		/// position and span from it.
		/// </summary>
		public Dictionary<TableCell, CellArea> CachedCellAreas { get; }

		/// <summary>
		/// The cell views indexed [column, row].
		/// </summary>
		public TableCellView[,] CellViews { get; set; }

		public IList<TableRowView> RowHeaders { get; set; }

		public IList<TableColumnView> ColumnHeaders { get; set; }

		/// <summary>
		/// The part of the view the table (headers and cells) is drawn in.
		/// </summary>
		public Rectangle TableRectangle => InnerRectangle;

		public TableRowView NewTableRowView(int rowIndex)
		{
			return new TableRowView(this, rowIndex);
		}

		protected override Size CalculateContentSize(Graphics graphics, int maxWidth)
		{
			return TableViewUtil.CalculateSizeInner(this, graphics, maxWidth);
		}

		protected override void SetContentLocation(Graphics graphics, Point location)
		{
			base.SetContentLocation(graphics, location);
			TableViewUtil.SetLocation(this, graphics, location);
		}

		public override void Paint(Graphics graphics)
		{
			TableViewUtil.Paint(this, graphics);
			base.Paint(graphics);
		}

		public IEnumerable<IView> GetChildren(bool onlyVisible)
		{
			return TableViewUtil.GetChildren(this);
		}

		public IView DeleteChild(IMoveableView childView)
		{
			return TableViewUtil.RemoveChild(this, childView);
		}

		/// <summary>
		/// A table taken from the toolbox asks for its size first.
		/// </summary>
		public bool Parameterize()
		{
			return this.InitializeView();
		}

		/// <summary>
		/// After a row or column header is removed, the header that took its place is selected,
		/// else the one before it, else the table itself.
		/// </summary>
		public IView GetSelectionAfterRemove<TView>(IList<TView> views, TView removed)
			where TView : IView
		{
			var index = views.IndexOf(removed);
			var remaining = views.Where(view => !ReferenceEquals(view, removed)).ToList();
			if (remaining.Count == 0)
			{
				return this;
			}
			return remaining[Math.Min(Math.Max(index, 0), remaining.Count - 1)];
		}
	}
}
