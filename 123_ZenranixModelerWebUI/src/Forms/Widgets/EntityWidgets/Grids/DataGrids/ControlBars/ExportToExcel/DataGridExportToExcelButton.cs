/*
 * Data grid control bar button whose grid function is ExportToExcel, with one undo-aware setting,
 * UseExcelDateType. The private constructor creates that field, off by default, before any public
 * constructor sets up the captions. Captions are written only when the button is created with init
 * true.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.WebUI.Forms.ControlBars;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.DataGrids.ControlBars.ExportToExcel
{
	/// <summary>
	/// The data grid's button that exports the grid's rows to an Excel file.
	/// </summary>
	[ModelClass("Forms", "DataGridExportToExcelButton", SdkName = "Pages$DataGridExportToExcelButton")]
	public sealed class DataGridExportToExcelButton : GridControlBarButton
	{
		private DataGridExportToExcelButton(IControlBar container) : base(container)
		{
			// Created here so the field exists on every constructor path; new buttons export dates
			// the non-Excel-date way.
			_useExcelDateType = new UndoAware<bool>(this, false);
		}

		public DataGridExportToExcelButton(GridControlBar container, bool init) : this(container)
		{
			// Both caption strings go to InitCaption inside UndoManager.JustDo.
			if (init)
				UndoManager.JustDo(this, () => InitCaption("Export to Excel", "Exporteren naar Excel"));
		}

		/// <summary>
		/// Declared after the constructor but assigned in it, which readonly allows.
		/// </summary>
		private readonly UndoAware<bool> _useExcelDateType;

		/// <summary>
		/// Dates are written as Excel dates rather than as text.
		/// </summary>
		[ModelProperty("UseExcelDateType", RetentionType.Persistent, SdkName = "useExcelDateType", IsPublic = true)]
		public bool UseExcelDateType
		{
			get { return _useExcelDateType.Value; }
			set { _useExcelDateType.Value = value; }
		}

		/// <summary>
		/// The function name does not change with UseExcelDateType.
		/// </summary>
		protected override string GridFunction => "ExportToExcel";

		protected override bool ButtonOperatesOnSelection() => false;

		public override string GetNamePrefix() => "exportToExcelButton";

		public override string GetHelpPageName() => "export-to-excel-button";
	}
}
