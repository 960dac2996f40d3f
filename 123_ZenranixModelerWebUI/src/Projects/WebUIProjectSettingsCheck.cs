/*
 * Adds a deprecation problem at the project's runtime settings whenever the modern web client is
 * not enabled for the project. The check keeps no state.
 */
namespace Zenranix.Modeler.WebUI.Projects
{
	using System.Threading;
	using Zenranix.Modeler.Core.Gui;
	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.Core;
	using Zenranix.Modeler.Internationalization;
	using Zenranix.Modeler.Projects.Changes;
	using Zenranix.Modeler.Projects.Checks;
	using Zenranix.Modeler.Utility;
	using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
	using Zenranix.Modeler.WebUI.Util;
	using Zenranix.Modeler.Security;

	[Service]
	public class WebUIProjectSettingsCheck : IProjectCheck
	{
		public int Weight => 2;

		public void Check(IProject project, ProjectChanges changes, IProblems problems, CancellationToken cancellationToken)
		{
			if (!ModernWebClientUtil.IsModernClientEnabled(project))
			{
				// At most one problem is raised per check, and it is attached to the runtime
				// settings rather than to the project.
				problems.AddDeprecation(ProblemDescriptions.CW9513__DOJO_CLIENT_IS_DEPRECATED).At(project.Settings.RuntimeSettings);
			}
		}

		public void OnProjectClosed()
		{
			// Nothing to do
		}
	}
}
