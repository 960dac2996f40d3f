/*
 * Text column with an optional font set through a fluent call, whose setter wrapper turns null
 * edits into empty strings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Common;

namespace Zenranix.Modeler.Utility.Grids
{
	public class TextBoxGridColumn<TObj> : GridColumn<TObj, string>
	{
		private Font font;

		internal TextBoxGridColumn(GridConfig<TObj> container, string caption, int width, Func<TObj, string> getter)
			: base(container, caption, width, getter)
		{
		}

		protected override DataGridViewColumn CreateColumn()
		{
			var result = new DataGridViewTextBoxColumn();
			if (font != null)
				result.DefaultCellStyle.Font = font;
			return result;
		}

		/// <summary>
		/// The font is read only in CreateColumn, so it must be set before the column is created.
		/// Returns this for chaining.
		/// </summary>
		public TextBoxGridColumn<TObj> Font(Font _font)
		{
			font = _font;
			return this;
		}

		public override GridColumn<TObj, string> Set(Action<TObj, string> setter)
		{
			Validate.ArgumentNotNull(setter, nameof(setter));
			// The caller's setter receives "" in place of null. A null setter is rejected before
			// wrapping.
			return base.Set(new Action<TObj, string>((o, s) => { setter(o, s ?? ""); }));
		}
	}
}
