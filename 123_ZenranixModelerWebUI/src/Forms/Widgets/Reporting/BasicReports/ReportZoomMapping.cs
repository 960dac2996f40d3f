/*
 * Holds one zoom mapping: the name of a target page parameter and the report column whose value
 * feeds it. ReportZoomInfo owns these objects and checks them. An empty column name marks a
 * mapping that is not bound yet, and those checks skip it.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.BasicReports
{
	[ModelClass("Reports", "ReportZoomMapping", SdkName = "Reports$ReportZoomMapping")]
	public sealed class ReportZoomMapping : DocumentObject<ReportZoomInfo>
	{
		[ModelProperty("Parameter", RetentionType.ModelOnly, SdkName = "targetParameterName")]
		public string TargetParameterName
		{
			get
			{
				return targetParameterName;
			}
			// This is assigned directly to a plain field, without the UndoAware wrapper that
			// SourceReportColumnName uses.
			set
			{
				targetParameterName = value;
			}
		}

		[ModelProperty("SourceReportColumnName", RetentionType.ModelOnly, SdkName = "sourceReportColumnName")]
		public string SourceReportColumnName
		{
			get
			{
				return _sourceReportColumnName.Value;
			}
			set
			{
				_sourceReportColumnName.Value = value;
			}
		}

		public const string DEFAULT_TARGET_PARAMETER_NAME = "";

		public const string DEFAULT_SOURCE_REPORT_COLUMN_NAME = "";

		private string targetParameterName;

		private readonly UndoAware<string> _sourceReportColumnName;

		public ReportZoomMapping(ReportZoomInfo container, string targetParameterName, string sourceReportColumnName)
			: base(container)
		{
			this.targetParameterName = targetParameterName;
			_sourceReportColumnName = new UndoAware<string>(this, sourceReportColumnName);
		}

		/// <summary>
		/// This starts both names empty. It is marked as used implicitly, so something reaches it
		/// by reflection rather than by a direct call.
		/// </summary>
		[UsedImplicitly]
		private ReportZoomMapping(ReportZoomInfo container)
			: this(container, "", "")
		{
		}

		public override string GetHelpPageName()
		{
			return "report-grid";
		}
	}
}
