/*
 * Describes where a basic report drills down to: a target page and a list of mappings, each
 * feeding a report column into a parameter of that page. IsConsistent resolves the target page,
 * rejects pages on the native platform, and compares the mappings with the page's parameters and
 * the report's columns. It adds a problem for each kind of mismatch it finds. CollectUsages
 * reports the target page, so the link can be followed as a usage.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.BasicReports
{
	[ModelClass("Reports", "ReportZoomInfo", SdkName = "Reports$ReportZoomInfo")]
	public sealed class ReportZoomInfo : DocumentObject<BasicReport>, IHasUsages
	{
		private readonly UndoAware<PageIdentifier> _targetPageId;

		private readonly UndoAwareList<ReportZoomMapping> mappings;

		[ModelProperty("TargetForm", RetentionType.ModelOnly, SdkName = "targetPage", Optional = true)]
		public PageIdentifier TargetPageId
		{
			get
			{
				return _targetPageId.Value;
			}
			set
			{
				_targetPageId.Value = value;
			}
		}

		/// <summary>
		/// This resolves the stored identifier to a page in the model and may give null if the
		/// identifier no longer resolves.
		/// </summary>
		public Zenranix.Modeler.WebUI.Forms.Documents.Pages.Page TargetPage => IdentifierUtil.Resolve(TargetPageId, this);

		[ModelProperty("Mappings", RetentionType.ModelOnly, SdkName = "mappings")]
		public IList<ReportZoomMapping> Mappings => mappings;

		public void AddMapping(string parameterName, string columnName)
		{
			mappings.Add(new ReportZoomMapping(this, parameterName, columnName));
		}

		/// <summary>
		/// Having no target page counts as consistent. A target that cannot be resolved returns
		/// false without recording a problem. The problems argument is optional, so the method can
		/// also serve as a plain yes-or-no check.
		/// </summary>
		public bool IsConsistent(IProblems problems = null)
		{
			bool result = true;
			if (TargetPageId != null)
			{
				Zenranix.Modeler.WebUI.Forms.Documents.Pages.Page targetPage = TargetPage;
				if (targetPage == null)
				{
					return false;
				}
                if (targetPage.GetPlatform() == Zenranix.ModelSDK.Client.SupportedPlatform.Native)
				{
					problems?.AddError(ProblemDescriptions.CE6026__NATIVE_PAGE_CANNOT_BE_USED_AS_ZOOMING_PAGE).At(this);
					return false;
				}
				var parameters = ParameterUnifier.GetReportParameters(targetPage).ToArray();
				bool mappingsOutdated = false;
				// The mappings are out of date when their count differs from the page's
				// parameters, or when some parameter has no mapping with its name. For example,
				// parameters A, B with mappings A, A have equal counts but still fail, because B
				// is missing.
				if (mappings.Count != parameters.Length)
				{
					mappingsOutdated = true;
				}
				else
				{
					var targetParameters = parameters;
					foreach (var mappableParameter in targetParameters)
					{
						if (mappings.All((ReportZoomMapping m) => m.TargetParameterName != mappableParameter.Name))
						{
							mappingsOutdated = true;
							break;
						}
					}
				}
				if (mappingsOutdated)
				{
					problems?.AddError(ProblemDescriptions.CE0602__ZOOM_MAPPING_NEEDS_TO_BE_UPDATED).At(this);
					result = false;
				}
				bool refersToMissingColumn = false;
				foreach (ReportZoomMapping mapping in mappings)
				{
					// An empty source column name means the mapping is not bound yet, so it is
					// skipped. Any other name must match the DataSetColumnName of some column in
					// the owning report.
					if (mapping.SourceReportColumnName != "" && base.Container.Columns.All((BasicReportColumn c) => mapping.SourceReportColumnName != c.DataSetColumnName))
					{
						refersToMissingColumn = true;
					}
				}
				if (refersToMissingColumn)
				{
					problems?.AddError(ProblemDescriptions.CE0603__ZOOM_MAPPING_REFERS_TO_NONEXISTING_COLUMNS).At(this);
					result = false;
				}
				// Empty names are removed before the duplicate search, so several unbound mappings
				// do not count as repeats. An error is added for each name that Duplicates yields.
				foreach (string item in mappings.Select((ReportZoomMapping m) => m.SourceReportColumnName).Where((string c) => c != "").ToList().Duplicates())
				{
					problems?.AddError(ProblemDescriptions.CE0604__ZOOM_MAPPING_USES_COLUMN_MORE_THAN_ONCE(item)).At(this);
				}
			}
			return result;
		}

		public ReportZoomInfo(BasicReport container)
			: base(container)
		{
			_targetPageId = new UndoAware<PageIdentifier>(this, null);
			mappings = new UndoAwareList<ReportZoomMapping>(this);
		}

		public void CollectUsages(AddUsageCallback addUsage)
		{
			// The target is reported under the label "Target page", even when it is null.
			addUsage(this, TargetPageId, "Target page");
		}

		public override string GetHelpPageName()
		{
			return "report-grid";
		}
	}
}
