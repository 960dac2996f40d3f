using System.Collections.Generic;
using Zenranix.Modeler.Sprintr.Api;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility.Help;
using Zenranix.Modeler.VersionControl;

namespace Zenranix.Modeler.ProjectHandling
{
	/// <summary>
	/// Dialog of the package importer: picks the disk folder of the imported app and whether it
	/// goes online as a new Team Server app. Written from ProjectPackageImporterUI, its caller, in the
	/// manner of the app settings dialog beside it.
	/// </summary>
	public class ImportProjectForm : DefaultFormSpec
	{
		private readonly IHelpPageOpener helpPageOpener;
		private readonly ProjectDirectoryFormPart projectDirFormPart;
		private readonly string projectName;
		private readonly bool isAppStoreDownload;
		private bool uploadToSprintr;

		public ImportProjectForm(IHelpPageOpener helpPageOpener, IProjectDirectoryFormPartFactory projectDirectoryFormPartFactory, string suggestedNewProjectName, bool isAppStoreDownload, bool suggestToUploadToSprintr)
		{
			this.helpPageOpener = helpPageOpener;
			projectName = suggestedNewProjectName;
			this.isAppStoreDownload = isAppStoreDownload;
			uploadToSprintr = suggestToUploadToSprintr;
			projectDirFormPart = projectDirectoryFormPartFactory.Create(suggestedNewProjectName);
			UpdateSuggestedProjectName();
		}

		public override string Title => isAppStoreDownload ? "Download App Store App" : "Import App Package";

		/// <summary>
		/// Null for an app that stays on disk; otherwise a new Team Server app named as suggested.
		/// </summary>
		public UploadProjectInfo UploadProjectInfo => uploadToSprintr ? new CreateNewSprintrProjectInfo(projectName, RepositoryType.Git) : null;

		public string ProjectDirectory => projectDirFormPart.ProjectDirectory;

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			var sprintrGroupBox = grp.AddGroupBox("Zenranix Platform");
			sprintrGroupBox.AddRadioButtonsBool("Enable online services", "Yes", "No", false)
				.Get(() => uploadToSprintr)
				.Set(v => { uploadToSprintr = v; UpdateSuggestedProjectName(); });
			sprintrGroupBox.AddLinkLabel("Frequently asked questions about the Zenranix Platform online services", () => helpPageOpener.OpenHelpPage("team-server-faq"))
				.IndentControlMargin();

			projectDirFormPart.CollectControls(grp.AddGroupBox("Disk location"));
		}

		private void UpdateSuggestedProjectName()
		{
			// As the app settings dialog: an online app's folder gets "-main".
			var name = string.IsNullOrEmpty(projectName?.Trim()) ? "App" : projectName.Trim();
			projectDirFormPart.SetSuggestedProjectName(uploadToSprintr ? name + "-main" : name);
		}

		public override bool OnOKPressed()
		{
			if (!projectDirFormPart.BeforeCommit())
			{
				return false;
			}
			return base.OnOKPressed();
		}
	}
}
