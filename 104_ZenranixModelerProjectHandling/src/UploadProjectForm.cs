using Zenranix.Modeler.Sprintr.Api;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.VersionControl;

namespace Zenranix.Modeler.ProjectHandling
{
	/// <summary>
	/// Dialog of the Version Control menu's upload: the name of the new Team Server app the open app is uploaded
	/// to. Written from ProjectUploaderUI, its caller, in the manner of the import dialog beside it.
	/// </summary>
	public class UploadProjectForm : DefaultFormSpec
	{
		private string projectName;

		public UploadProjectForm(string suggestedProjectName)
		{
			projectName = suggestedProjectName;
		}

		public override string Title => "Upload to Version Control Server";

		public string ProjectName
		{
			get => projectName;
			set => projectName = value;
		}

		/// <summary>
		/// A new Team Server app of the name given, on Git.
		/// </summary>
		public UploadProjectInfo UploadProjectInfo => new CreateNewSprintrProjectInfo(projectName.Trim(), RepositoryType.Git);

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			grp.AddGroupBox("New Team Server app").AddTextBox("App name", required: true).Get(() => ProjectName).Set(value => ProjectName = value);
		}
	}
}
