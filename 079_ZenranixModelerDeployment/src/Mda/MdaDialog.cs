using System;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.OnlineServices;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;

namespace Zenranix.Modeler.Deployment.Mda;

/// <summary>
/// Asks for a deployment package with 073's Create Deployment Package dialog (CreateMdaForm):
/// versioned from a revision of a branch, or unversioned from the local app. The version, branch
/// and revision are given only for a versioned package.
/// </summary>
[Service]
internal class MdaDialog : IMdaDialog
{
	private readonly ISignInManager signInManager;
	private readonly IOnlineServicesManager onlineServicesManager;
	private readonly IVersionedMdaControlFactory versionedMdaControlFactory;

	public MdaDialog(ISignInManager signInManager, IOnlineServicesManager onlineServicesManager, IVersionedMdaControlFactory versionedMdaControlFactory)
	{
		this.signInManager = signInManager;
		this.onlineServicesManager = onlineServicesManager;
		this.versionedMdaControlFactory = versionedMdaControlFactory;
	}

	public Option<CreateMdaResult> AskToCreate(IProject project, Func<ICommitInfo, bool> checkCommit)
	{
		var form = new CreateMdaForm(signInManager, onlineServicesManager, versionedMdaControlFactory, project, checkCommit);
		if (!form.Show())
			return Option.None;

		return Option.Some(form.Versioned
			? new CreateMdaResult(true, (ILocalGitBranch)form.Branch, form.Commit, form.NewVersion.ToString(), form.Description, form.MdaFilePath)
			: new CreateMdaResult(false, null, null, null, form.Description, form.MdaFilePath));
	}
}
