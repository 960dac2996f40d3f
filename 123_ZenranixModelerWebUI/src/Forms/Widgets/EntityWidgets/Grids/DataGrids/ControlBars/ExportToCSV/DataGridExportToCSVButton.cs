/*
 * Data grid control bar button whose grid function is ExportToCSV. It sets up its two captions
 * only when created with init true, and it acts on the grid's rows without needing a selection.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.WebUI.Forms.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.DataGrids.ControlBars.ExportToCSV
{
	/// <summary>
	/// The data grid's button that exports the grid's rows to a CSV file.
	/// </summary>
	[ModelClass("Forms", "DataGridExportToCSVButton", SdkName = "Pages$DataGridExportToCSVButton")]
	public sealed class DataGridExportToCSVButton : GridControlBarButton
	{
		private DataGridExportToCSVButton(IControlBar container) : base(container)
		{
		}

		/// <summary>
		/// init false leaves the caption as the base creates it; init true passes both caption
		/// strings to InitCaption inside UndoManager.JustDo.
		/// </summary>
		public DataGridExportToCSVButton(GridControlBar container, bool init) : this(container)
		{
			if (init)
				UndoManager.JustDo(this, () => InitCaption("Export to CSV", "Exporteren naar CSV"));
		}

		protected override string GridFunction => "ExportToCSV";

		/// <summary>
		/// The export does not depend on selected rows.
		/// </summary>
		protected override bool ButtonOperatesOnSelection() => false;

		public override string GetNamePrefix() => "exportToCSVButton";

		public override string GetHelpPageName() => "export-to-csv-button";
	}
}
