/*
 * Builds the property form for column-based grids. It adds the shared column-container controls
 * first, then the row count, empty-row display and tooltip page, then the general grid controls
 * from the base form. On OK, the base form is asked first and the column part only if that
 * succeeds.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common;
using System.Windows.Forms;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ColumnGrids {
	internal abstract class ColumnGridForm<TGrid, TGridView> : GridForm<TGrid, TGridView> 
		where TGrid : ColumnGrid
		where TGridView : ColumnGridView<TGrid> {

		private readonly ColumnContainerFormPart columnContainerFormPart;

		protected ColumnGridForm(TGridView view)
			: base(view) {
			// One column-container part is created per form and kept, so that
			// CollectGeneralControls and OnOKPressed use the same instance.
			columnContainerFormPart = new ColumnContainerFormPart(view.Element, true);
		}

		protected override void CollectGeneralControls(IGroup group) {
			columnContainerFormPart.CollectControls(group);

			// The default comes from Element.DefaultRowCount and not from a constant, so it
			// follows the grid's own default; 1 and int.MaxValue are passed as the numeric limits.
			group
				.AddNumericUpDown("Number of rows", 1, int.MaxValue, 1)
				.Get(() => Element.NumberOfRows)
				.Set(v => Element.NumberOfRows = v)
				.DefaultValue(Element.DefaultRowCount);

			group
				.AddRadioButtonsBool("Show empty rows", "Yes", "No", false)
				.Get(() => Element.ShowEmptyRows)
				.Set(v => Element.ShowEmptyRows = v)
				.DefaultValue(false);

			// The picker passed in is view.SelectTooltipPage, so the selector shows the view's own
			// page chooser.
			group
				.AddIdentifierSelector<PageIdentifier, Page>(Element, "Tooltip page", p => view.SelectTooltipPage())
				.Get(() => Element.TooltipPageId)
				.Set(v => Element.TooltipPageId = v);

			base.CollectGeneralControls(group);
		}

		/// <summary>
		/// Short-circuits: if the base form rejects OK, the column part's OnOKPressed is never run
		/// and false is returned.
		/// </summary>
		public override bool OnOKPressed() {
			if (!base.OnOKPressed()) {
				return false;
			}
			return columnContainerFormPart.OnOKPressed();
		}
	}
}
