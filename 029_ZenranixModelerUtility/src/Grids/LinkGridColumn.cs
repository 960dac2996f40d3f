/*
 * Column that shows a label as a link when the object supplies an opener action and as plain text
 * when it does not. Clicking a cell runs that action.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Utility.Grids
{
	public class LinkGridColumn<TObj> : GridColumn<TObj, string>, IGridColumn
	{
		private readonly Func<TObj, Action> linkOpener;

		internal LinkGridColumn(GridConfig<TObj> container, string caption, int width, Func<TObj, string> labelGetter, Func<TObj, Action> linkOpener)
			: base(container, caption, width, labelGetter)
		{
			this.linkOpener = linkOpener;
		}

		protected override DataGridViewColumn CreateColumn()
		{
			return new DataGridViewLinkColumn
			{
				UseColumnTextForLinkValue = false
			};
		}

		/// <summary>
		/// Swaps the cell type per row, using a link cell when an opener exists and a text box cell
		/// otherwise. A cell is replaced only when its type differs, and base formatting is then
		/// applied to the cell that is actually in place.
		/// </summary>
		public override void ProcessCell(object obj, DataGridViewCell cell)
		{
			var typedCell = cell;
			// The opener is only tested for null here; it runs only in ExecuteClickAction.
			var hasLink = linkOpener((TObj) obj) != null;
			if (hasLink)
			{
				if (!(cell is DataGridViewLinkCell))
				{
					typedCell = cell.ReplaceWith(new DataGridViewLinkCell());
				}
				var linkCell = (DataGridViewLinkCell) typedCell;
				linkCell.LinkBehavior = LinkBehavior.NeverUnderline;
				Color linkColor;
				// Active, visited and normal colours all take the theme link colour converted to
				// System.Drawing, so a clicked link keeps its colour.
				linkCell.ActiveLinkColor = linkColor = linkCell.VisitedLinkColor = ((Eto.Drawing.Color)ColorScheme.Text.Link).ToLegacy();
				linkCell.LinkColor = linkColor;
			}
			else if (!(cell is DataGridViewTextBoxCell))
			{
				typedCell = cell.ReplaceWith(new DataGridViewTextBoxCell());
			}
			base.ProcessCell(obj, typedCell);
		}

		void IGridColumn.ExecuteClickAction(object obj)
		{
			// A null opener makes the click do nothing.
			linkOpener((TObj)obj)?.Invoke();
		}
	}
}
