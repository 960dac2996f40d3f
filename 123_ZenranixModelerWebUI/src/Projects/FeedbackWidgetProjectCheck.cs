/*
 * Checks the app id set on feedback widgets against the project's Sprintr project id, except in
 * headless mode. Each widget's app id is read once, then per-widget errors or warnings are added
 * depending on whether the project has an id. One project-level warning follows when the widgets'
 * ids disagree.
 */
namespace Zenranix.Modeler.WebUI.Projects
{
	using System.Threading;
	using Zenranix.Modeler.Core.Gui;
	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.Core;
	using Zenranix.Modeler.Projects.Changes;
	using Zenranix.Modeler.Projects.Checks;
	using Zenranix.Modeler.Sprintr.Api;
	using Zenranix.Modeler.Utility;
	using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;

	[Service]
	public class FeedbackWidgetProjectCheck : IProjectCheck
	{
		private readonly IApplicationRunModeProvider applicationRunModeProvider;
		public int Weight => 1;

		public FeedbackWidgetProjectCheck(IApplicationRunModeProvider applicationRunModeProvider)
		{
			this.applicationRunModeProvider = applicationRunModeProvider;
		}

		public void Check(IProject project, ProjectChanges changes, IProblems problems, CancellationToken cancellationToken)
		{
			// Headless runs get no feedback-widget problems at all.
			if (this.applicationRunModeProvider.IsHeadless())
			{
				return;
			}

			// Each widget is paired with its app id value, which is null when the widget lacks the
			// app id property.
			var feedbackWidgetsIdAppIds = FeedbackWidgetUtil.GetFeedbackWidgets(project)
				.Select(f => (FeedbackWidget: f, AppIdValue: GetAppIdValue(f)))
				.ToArray();
			if (feedbackWidgetsIdAppIds.Length == 0)
			{
				return;
			}

			var sprintrProjectId = Utility.DIContainer.ServiceLocator.ObsoleteResolve<ISprintrProjectManager>().GetSprintrProjectID(project.FilePath);
			if (sprintrProjectId != null)
			{
				// With a project id, a widget still holding the default id is an error; a null id
				// is not equal to the default and passes here.
				feedbackWidgetsIdAppIds.Where(f => f.AppIdValue == $"{FeedbackWidgetUtil.DEFAULT_APP_ID}")
					.ForEach(f =>
					problems.AddError(ProblemDescriptions.CE9500__INVALID_APP_ID_IN_FEEDBACK_WIDGET).At(f.FeedbackWidget));
			}
			else
			{
				// Without a project id, any non-default value, including null, is a warning.
				feedbackWidgetsIdAppIds.Where(f => f.AppIdValue != $"{FeedbackWidgetUtil.DEFAULT_APP_ID}")
					.ForEach(f =>
					problems.AddWarning(ProblemDescriptions.CW9501__FEEDBACK_WIDGET_WITH_APP_ID_IN_APP_WITHOUT_ID).At(f.FeedbackWidget));
			}

			var widgetAppIds = feedbackWidgetsIdAppIds.Select(f => f.AppIdValue).Distinct().ToArray();
			// Because && binds tighter than ||, this fires when the widgets use more than one
			// distinct value (null counts as one), or when a project id exists and the single
			// shared value differs from it; ids "1" and "7" give two values and one warning.
			if (widgetAppIds.Length != 1 || sprintrProjectId != null && widgetAppIds[0] != sprintrProjectId)
			{
				problems.AddWarning(ProblemDescriptions.CW9502__DIFFERENT_APP_ID_IN_FEEDBACK_WIDGET).At(new ProjectLocation(project));
			}
		}

		public void OnProjectClosed()
		{
			// Nothing to do
		}

		private static string GetAppIdValue(CustomWidget feedbackWidget)
		{
			return FeedbackWidgetUtil.GetAppIdProperty(feedbackWidget)?.Value.PrimitiveValue;
		}
	}

}
