using Eto.Drawing;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.ProjectHandling.Openers
{
	/// <summary>
	/// One app in the start screen's list: a local app (with its .mpr path) or a Team Server app
	/// (with its project ID), its branch, version control and icon.
	/// </summary>
	public class ProjectSelectorAppInfo
	{
		public string Name { get; set; }

		public string BranchName { get; set; }

		public bool IsDiskProject { get; set; }

		public string ProjectFilePath { get; set; }

		public string SprintrProjectId { get; set; }

		public IVersionControlSystem VersionControlSystem { get; set; }

		public Image ProjectIcon { get; set; }

		/// <summary>
		/// The Git or SVN mark of a versioned app; none for an app without version control.
		/// </summary>
		public Image VersionControlSystemIcon =>
			VersionControlSystem == null ? null
			: VersionControlSystem.Type == "Git" ? EtoIcons.AppSelectorGit
			: EtoIcons.AppSelectorSvn;
	}
}
