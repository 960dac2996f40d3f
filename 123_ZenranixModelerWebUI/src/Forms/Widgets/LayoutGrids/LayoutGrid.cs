using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutGrids
{
	/// <summary>
	/// A grid of rows, each row split into weighted columns (weights of one row sum to 12) that
	/// hold the widgets.
	/// </summary>
	[ModelClass("Forms", "LayoutGrid")]
	public class LayoutGrid : ConditionallyVisibleWidget, IFormsElementContainer
	{
		private readonly UndoAwareList<LayoutGridRow> rows;

		public LayoutGrid(IWidgetContainer container)
			: base(container)
		{
			rows = new UndoAwareList<LayoutGridRow>(this);
		}

		[ModelProperty("Rows", RetentionType.Embedded)]
		public IList<LayoutGridRow> Rows => rows;

		public override bool HasTabIndex => false;

		public override bool IsLayoutWidget => true;

		/// <summary>
		/// Puts the row at the index; a row of this grid is first taken from its old place, so
		/// index is its place after the move.
		/// </summary>
		public void InsertOrMoveRow(int index, LayoutGridRow row)
		{
			rows.Remove(row);
			ElementUtil.InsertChild(this, rows, System.Math.Min(index, rows.Count), row);
		}

		public void RemoveChild(IFormsElement child)
		{
			rows.Remove((LayoutGridRow) child);
		}
	}
}
