/*
 * Builds the property form of a basic report. It adds controls for paging, page size, zoom target,
 * columns and the export button, then the base report controls. One ColumnContainerFormPart
 * instance supplies the column controls and also takes part in OK validation.
 */
using Zenranix.Modeler.Core.View.FormRegistry;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.WebUI.Forms.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.BasicReports
{
	[Form(typeof(BasicReport))]
	internal class BasicReportForm : ReportWidgetForm<BasicReport>
	{
		private readonly ColumnContainerFormPart columnContainerFormPart;

		public BasicReportForm(BasicReport element) : base(element)
		{
			// The part is kept in a field so that CollectGeneralControls and OnOKPressed work on
			// the same instance.
			columnContainerFormPart = new ColumnContainerFormPart(Element, false);
		}

		protected override void CollectGeneralControls(IGroup group)
		{
			group.AddRadioButtonsBool("Use paging", "Yes", "No")
				.Get(() => Element.IsPagingEnabled)
				.Set(v => Element.IsPagingEnabled = v)
				.DefaultValue(false);

			// Page size must be at least 1 and defaults to 20.
			group.AddNumericUpDown("Page size", 1, int.MaxValue)
				.Get(() => Element.PageSize)
				.Set(v => Element.PageSize = v)
				.DefaultValue(20);

			// The text box has no setter and shows the target page id, or empty when none is set;
			// it is changed only through the dialog.
			group.AddTextBoxAndButton("Zoom", "Select...", () =>
			{
				using (var dialog = new ReportZoomInfoForm(Element.ZoomInfo))
				{
					dialog.ShowDialog();
				}
			}, true, false)
			.Get(() => Element.ZoomInfo.TargetPageId?.ToString() ?? "");

			columnContainerFormPart.CollectControls(group);

			group.AddRadioButtonsBool("Show export button", "Yes", "No")
				.Get(() => Element.ShowExportButton)
				.Set(v => Element.ShowExportButton = v)
				.DefaultValue(false);

			base.CollectGeneralControls(group);
		}

		public override bool OnOKPressed()
		{
			// Base validation runs first, and the column part is consulted only if it passes.
			if (!base.OnOKPressed())
				return false;

			return columnContainerFormPart.OnOKPressed();
		}
	}
}
