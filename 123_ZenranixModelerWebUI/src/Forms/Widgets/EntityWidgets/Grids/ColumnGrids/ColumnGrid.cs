using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ColumnGrids
{
	/// <summary>
	/// A grid that shows each object as a row of columns, each column showing one attribute (a
	/// data grid or reference set selector). Column widths are in WidthUnit (weights or pixels).
	/// </summary>
	[ModelClass("Forms", "ColumnGrid", SdkName = "Pages$ColumnGrid")]
	public abstract class ColumnGrid : Grid, IColumnContainer
	{
		public const int DEFAULT_NUMBER_OF_ROWS = 20;

		private readonly UndoAwareList<GridColumn> columns;
		private readonly UndoAware<int> _numberOfRows;
		private readonly UndoAware<bool> _showEmptyRows;
		private readonly UndoAware<UnitEnum> _widthUnit;
		private readonly UndoAware<PageIdentifier> _tooltipPageId;

		protected ColumnGrid(IWidgetContainer container) : base(container)
		{
			columns = new UndoAwareList<GridColumn>(this);
			_numberOfRows = new UndoAware<int>(this, DEFAULT_NUMBER_OF_ROWS);
			_showEmptyRows = new UndoAware<bool>(this, false);
			_widthUnit = new UndoAware<UnitEnum>(this, UnitEnum.Weight);
			_tooltipPageId = new UndoAware<PageIdentifier>(this, null);
		}

		[ModelProperty("Columns", RetentionType.Owned, SdkName = "columns", Mergeable = true, IsPublic = true)]
		public IList<GridColumn> Columns => columns;

		IEnumerable<IColumn> IColumnContainer.Columns => columns;

		public bool ColumnsHaveCaptions => true;

		[ModelProperty("NumberOfRows", RetentionType.Persistent, SdkName = "numberOfRows", IsPublic = true)]
		public int NumberOfRows
		{
			get { return _numberOfRows.Value; }
			set { _numberOfRows.Value = value; }
		}

		/// <summary>
		/// The number of rows a new grid shows per page.
		/// </summary>
		public virtual int DefaultRowCount => DEFAULT_NUMBER_OF_ROWS;

		[ModelProperty("ShowEmptyRows", RetentionType.Persistent, SdkName = "showEmptyRows", IsPublic = true)]
		public bool ShowEmptyRows
		{
			get { return _showEmptyRows.Value; }
			set { _showEmptyRows.Value = value; }
		}

		[ModelProperty("WidthUnit", RetentionType.Persistent, SdkName = "widthUnit", IsPublic = true)]
		public UnitEnum WidthUnit
		{
			get { return _widthUnit.Value; }
			set { _widthUnit.Value = value; }
		}

		[ModelProperty("TooltipForm", RetentionType.Model, SdkName = "tooltipPage", Optional = true, IsPublic = true)]
		public PageIdentifier TooltipPageId
		{
			get { return _tooltipPageId.Value; }
			set { _tooltipPageId.Value = value; }
		}

		/// <summary>
		/// The page shown as the tooltip of a row; null when none is set or it no longer exists.
		/// </summary>
		public Page TooltipPage => TooltipPageId.ApplyResolve(this);

		/// <summary>
		/// Adds a column without an attribute at the index, with an empty caption (in the language,
		/// when one is given).
		/// </summary>
		public GridColumn InsertNewColumn(int index, string languageCode = null)
		{
			var column = new GridColumn(this);
			if (languageCode != null)
				column.CaptionText.Set(languageCode, "");
			columns.Insert(index, column);
			column.UnsafeSetName(column.GetUniqueName());
			return column;
		}

		public override void RemoveChild(IFormsElement child)
		{
			base.RemoveChild(child);
			if (child is GridColumn column)
				columns.Remove(column);
		}
	}
}
