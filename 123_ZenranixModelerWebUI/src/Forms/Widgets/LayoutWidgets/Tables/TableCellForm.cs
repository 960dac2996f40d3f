/*
 * Builds the editing form for a table cell, putting a Normal/Header cell-type choice ahead of the
 * controls the common base form collects.
 */
using Zenranix.Modeler.Core.View.FormRegistry;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.GenericTable;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.Tables
{
	[Form(typeof(TableCell))]
	class TableCellForm : CommonForm<TableCell>
	{
		public TableCellForm(TableCell obj)
			: base(obj) { }

		protected override void CollectGeneralControls(IGroup grp)
		{
			// The choice's value is the inverse of IsHeader, so Get and Set both negate it; the
			// default true leaves the cell a normal, non-header cell.
			grp.AddRadioButtonsBool("Cell type", "Normal", "Header", false)
				.Get( () => !Element.IsHeader)
				.Set(v => Element.IsHeader = !v)
				.DefaultValue(true)
				.MakeDefaultProperty();

			base.CollectGeneralControls(grp);
		}
	}
}
