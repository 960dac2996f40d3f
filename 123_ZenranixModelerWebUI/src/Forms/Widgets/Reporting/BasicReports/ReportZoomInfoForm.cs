using System;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.BasicReports
{
	/// <summary>
	/// The zoom dialog of a report grid, which BasicReportForm opens: the page a row opens and, per
	/// parameter of that page's reports, the report column that gives its value (no column leaves the
	/// parameter unmapped, as ReportZoomInfo.IsConsistent reads it). Edits go to the zoom info at once,
	/// inside the report form's transaction.
	/// </summary>
	internal class ReportZoomInfoForm : DefaultFormSpec, IDisposable
	{
		private readonly ReportZoomInfo zoomInfo;

		public ReportZoomInfoForm(ReportZoomInfo zoomInfo)
		{
			this.zoomInfo = zoomInfo;
		}

		public override string Title => "Zoom";

		public override string HelpPageName => zoomInfo.GetHelpPageName();

		public bool ShowDialog() => DialogUtils.ShowDialog(this);

		public void Dispose()
		{
		}

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			grp.AddIdentifierSelector<PageIdentifier, Page>(zoomInfo, "Target page", SelectPage)
				.Get(() => zoomInfo.TargetPageId)
				.Set(v =>
				{
					zoomInfo.TargetPageId = v;
					UpdateMappings();
					uiForm.RebuildContents();
				});

			var columnNames = new[] { ReportZoomMapping.DEFAULT_SOURCE_REPORT_COLUMN_NAME }
				.Concat(zoomInfo.Container.Columns.Select(c => c.DataSetColumnName)).Distinct().ToList();
			foreach (var mapping in zoomInfo.Mappings)
			{
				grp.AddComboBox(mapping.TargetParameterName, columnNames, n => n == "" ? "(none)" : n)
					.Get(() => mapping.SourceReportColumnName)
					.Set(v => mapping.SourceReportColumnName = v);
			}
		}

		private SelectorResult<Page> SelectPage(Page current)
		{
			var page = FormSelector.SelectPage(zoomInfo, current);
			return page.HasValue ? SelectorResult.New(page.Value) : SelectorResult.Cancel<Page>();
		}

		/// <summary>
		/// One mapping per parameter of the target page's reports; a parameter mapped before keeps
		/// its column.
		/// </summary>
		private void UpdateMappings()
		{
			var columns = zoomInfo.Mappings.GroupBy(m => m.TargetParameterName).ToDictionary(g => g.Key, g => g.First().SourceReportColumnName);
			zoomInfo.Mappings.Clear();
			var page = zoomInfo.TargetPage;
			if (page == null)
				return;
			foreach (var parameter in ParameterUnifier.GetReportParameters(page))
				zoomInfo.AddMapping(parameter.Name, columns.TryGetValue(parameter.Name, out var column) ? column : ReportZoomMapping.DEFAULT_SOURCE_REPORT_COLUMN_NAME);
		}
	}
}
