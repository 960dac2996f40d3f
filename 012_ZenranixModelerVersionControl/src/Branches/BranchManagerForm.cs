/*
 * Lists the branch lines of an app's remote repository in a dialog and lets the user create or
 * delete branches and turn web collaboration on or off per branch. The storage source is either a
 * Team Server project or a private server address, chosen through versionControlType, and
 * GetRepository builds the remote repository from whichever applies. RetrieveBranches clears and
 * refills the shared branches list, selectedBranch and isAppInitialized, which the grid, the
 * editability flag and the validators then read. Collaboration state is cached in
 * collaborationProjectInfoResult and refreshed on load, after each toggle and on project refresh.
 * When the user creates a branch and accepts checking it out, Repository and BranchToCheckout are
 * set before the form is cancelled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Collaboration;
using Zenranix.Modeler.Collaboration.Results;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Sprintr;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Utility.Help;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Utility.Settings;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Svn;
using Resources = Zenranix.Modeler.VersionControl.View.Properties.Resources;
using Zenranix.Modeler.VersionControl.View;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;

namespace Zenranix.Modeler.VersionControl.Branches
{
	internal class BranchManagerForm : DefaultFormSpec
	{
		/// <summary>
		/// Starts with an empty branch list, an empty address and an empty successful collaboration
		/// result, so IsCollaborationBranch and GetBranchLines can run before OnLoad refreshes
		/// anything. Initialize then preselects a source from the given project.
		/// </summary>
		public BranchManagerForm(ISprintrConnectorUI sprintrConnectorUI, ISignInManager signInManager, IDialogs dialogs, ISvnConnector svnConnector, IVersionControlManager versionControlManager, ILocalCheckoutFactory localCheckoutFactory, IModelerSettingsManager modelerSettingsManager, ISprintrConnector sprintrConnector, IProgressDialog progressDialog, IProject project, ICollaborationProvider collaborationProvider, IHelpPageOpener helpPageOpener, IVersionControlForms versionControlForms, IRemoteRepositoryFactory remoteRepositoryFactory, IBranchLineManager branchLineManager, IBranchDeletionApprover branchDeletionApprover, IProjectManager projectManager, IVersionControlErrorManager versionControlErrorManager, IMarketRestrictions marketRestrictions)
		{
			this.sprintrConnectorUI = sprintrConnectorUI;
			this.signInManager = signInManager;
			this.localCheckoutFactory = localCheckoutFactory;
			this.modelerSettingsManager = modelerSettingsManager;
			this.dialogs = dialogs;
			this.svnConnector = svnConnector;
			this.versionControlManager = versionControlManager;
			this.sprintrConnector = sprintrConnector;
			this.progressDialog = progressDialog;
			this.collaborationProvider = collaborationProvider;
			this.helpPageOpener = helpPageOpener;
			this.versionControlForms = versionControlForms;
			this.remoteRepositoryFactory = remoteRepositoryFactory;
			this.branchLineManager = branchLineManager;
			this.branchDeletionApprover = branchDeletionApprover;
			this.projectManager = projectManager;
			this.versionControlErrorManager = versionControlErrorManager;
			this.marketRestrictions = marketRestrictions;
			this.branches = new List<BranchLineInfo>();
			this.repositoryAddress = string.Empty;
			// A successful Empty result lets IsCollaborationBranch query Value safely until
			// UpdateCollaborationStatus replaces it.
			this.collaborationProjectInfoResult = Result.Success<CollaborationProjectInfo>(CollaborationProjectInfo.Empty);
			this.Initialize(project);
		}

		/// <summary>
		/// Picks the initial source from the project file. A linked Team Server project takes
		/// precedence. A private local checkout is tried only when private version control is
		/// enabled in settings. A null project leaves the form with no source.
		/// </summary>
		private void Initialize(IProject project)
		{
			if (project == null)
			{
				return;
			}
			ISprintrProject sprintrProject = this.sprintrConnector.GetSprintrProject(project.FilePath);
			if (sprintrProject != null)
			{
				// SetSprintrProject also connects and loads branches. versionControlType is left
				// at its initial value here, and OnLoad corrects it if that type is unavailable.
				this.SetSprintrProject(sprintrProject);
				return;
			}
			if (!this.modelerSettingsManager.Settings.EnablePrivateVersionControl)
			{
				return;
			}
			Option<ValueTuple<IRemoteRepository, ILocalGitBranch>> option = this.localCheckoutFactory.TryCreate(project.FilePath);
			if (!option.HasValue)
			{
				return;
			}
			this.versionControlType = VersionControlType.PrivateServer;
			// The private server address is taken from the checkout's remote URI, so the address
			// box shows it and GetRepository can rebuild the repository from it.
			this.repositoryAddress = option.Value.Item1.RemoteUri.ToString();
			Exception ex = this.RetrieveBranches();
			if (ex != null)
			{
				// Here a retrieval failure is reported as info with the exception text. An empty
				// result without an exception shows nothing, unlike Connect.
				this.dialogs.Info(Resources.BranchManagerFormFailedToRetrieveBranches, ex.ToString());
			}
		}

		/// <summary>
		/// Only a close button is offered; results reach the caller through Repository and
		/// BranchToCheckout.
		/// </summary>
		public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
		{
			yield return new CloseButton(Resources.BranchManagerFormCloseButton, true, false, false);
			yield break;
		}

		public override string Title
		{
			get
			{
				return Resources.BranchManagerFormTitle;
			}
		}

		public override string HelpPageName
		{
			get
			{
				return "branch-line-manager-dialog";
			}
		}

		/// <summary>
		/// Builds the layout from the current state, so the controls shown depend on
		/// versionControlType, isAppInitialized and the branch list at the time this runs.
		/// </summary>
		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			grp.AddGroupBox(Resources.BranchManagerFormInformationGroupBox).AddLabel(Resources.BranchManagerFormInformation, 0, false);
			GroupBoxSpec groupBoxSpec = grp.AddGroupBox("Where is your App stored?");
			// The type radio buttons appear only when both types are available. Their setter
			// SetProjectType resets the project, address and branches.
			if (this.AvailableTypes.Count<VersionControlType>() > 1)
			{
				groupBoxSpec.AddRadioButtons<VersionControlType>("Version Control Type", this.AvailableTypes, EnumUtil.GetCaption<VersionControlType>, false, null, 0).ShowLabel(false).Get(() => this.versionControlType).Set(new Action<VersionControlType>(this.SetProjectType));
			}
			switch (this.versionControlType)
			{
			case VersionControlType.TeamServer:
				this.CollectTeamServerControls(groupBoxSpec);
				break;
			case VersionControlType.PrivateServer:
				this.CollectPrivateServerControls(groupBoxSpec);
				break;
			default:
				// Any type other than the two handled cases throws. OnLoad normalizes
				// versionControlType to an available value before this runs.
				throw new ArgumentOutOfRangeException();
			}
			// ClearBranches sets isAppInitialized to true, so an empty list alone is enough to
			// make the grid read-only. A loaded but uninitialized app also keeps it read-only.
			bool editableGrid = this.branches.Any<BranchLineInfo>() && this.isAppInitialized;
			grp.AddGroupBox(Resources.BranchManagerFormBranchLines).AddGrid<BranchLineInfo>(Resources.BranchManagerFormBranchLines, () => this.GetBranchLines(), delegate(Zenranix.Modeler.Controls.Grids.IEtoGridConfig<BranchLineInfo> config)
			{
				// The collaboration icon column and the enable/disable buttons are added only when
				// collaboration is enabled for at least one of the connector's projects.
				bool collaborationEnabled = this.collaborationProvider.IsCollaborationEnabledForAnyProject(this.sprintrConnector.Projects);
				if (collaborationEnabled)
				{
					config.AddImageColumn(string.Empty, 24, (BranchLineInfo b) => this.IsCollaborationBranch(b.Branch) ? EtoIcons.Web : null).ToolTip((BranchLineInfo line) => this.IsCollaborationBranch(line.Branch) ? Resources.BranchManagerFormCollaborationColumnTitle : string.Empty);
				}
				// The main line is shown by its ShortCaption, and every other branch by its Name.
				config.AddTextColumn(Resources.BranchManagerFormNameColumnTitle, 150, (BranchLineInfo b) => (!this.branchLineManager.IsMainLine(b.Branch)) ? b.Branch.Name : b.Branch.ShortCaption);
				config.AddDateColumn(Resources.BranchManagerFormLastCommitColumnTitle, 200, (BranchLineInfo b) => b.LastChanged.ToLocalTime()).Sort(false);
				// The new button receives the BranchLineInfo from CreateBranch, or null when the
				// dialog was cancelled or creation failed.
				config.AddToolNewButton(() => this.CreateBranch(uiForm));
				config.AddToolDeleteButton(new Action<BranchLineInfo>(this.DeleteBranch)).Enabled(new Func<IList<BranchLineInfo>, Result>(this.CanDeleteBranch));
				if (collaborationEnabled)
				{
					// The enable and disable buttons share one enabled rule, and their visibility
					// rules are exact opposites, so only one of them is shown at a time. Single in
					// the handlers relies on CanSetCollaborationMode requiring exactly one
					// selected row.
					config.AddToolCustomManyButton(Resources.BranchManagerFormEnableWebModelerButton, delegate(IList<BranchLineInfo> revLines)
					{
						this.SetCollaborationMode(revLines.Single<BranchLineInfo>().Branch, true);
					}, EtoIcons.Web).Enabled(new Func<IList<BranchLineInfo>, Result>(this.CanSetCollaborationMode)).Visible(new Func<IList<BranchLineInfo>, bool>(this.ShowEnableCollaborationButton));
					config.AddToolCustomManyButton(Resources.BranchManagerFormDisableWebModelerButton, delegate(IList<BranchLineInfo> revLines)
					{
						this.SetCollaborationMode(revLines.Single<BranchLineInfo>().Branch, false);
					}, EtoIcons.WebX).Enabled(new Func<IList<BranchLineInfo>, Result>(this.CanSetCollaborationMode)).Visible(new Func<IList<BranchLineInfo>, bool>(this.ShowDisableCollaborationButton));
				}
			}, 304).ShowLabel(false).Editable(editableGrid);
		}

		/// <summary>
		/// Hides the main line unless collaboration is enabled for the current Team Server project.
		/// When it is enabled, the main line also gets its last-change time from
		/// AfterRetrieveBranchesStep.
		/// </summary>
		private IEnumerable<BranchLineInfo> GetBranchLines()
		{
            return !this.collaborationProvider.IsCollaborationEnabled(this.sprintrProject) ? branches.Where(b => !branchLineManager.IsMainLine(b.Branch)) : branches;
		}

		/// <summary>
		/// Combines the approver's check with a collaboration rule: when collaboration is enabled
		/// for the project, the selected branch must not be a collaboration branch. Because of the
		/// short-circuit, Single is only called when collaboration is enabled, and it then requires
		/// exactly one selected branch.
		/// </summary>
		internal Result CanDeleteBranch(IList<BranchLineInfo> selectedBranches)
		{
			return this.branchDeletionApprover.CanDeleteBranch(selectedBranches).And(delegate()
			{
				return Result.Conditional(!this.collaborationProvider.IsCollaborationEnabled(sprintrProject) || !this.IsCollaborationBranch(selectedBranches.Single<BranchLineInfo>().Branch), Resources.BranchManagerFormSelectNonCollaborationBranchError);
			});
		}

		/// <summary>
		/// Asks for confirmation, then deletes on the server inside a progress dialog. On error,
		/// the error manager handles it and the list is left unchanged.
		/// </summary>
		internal void DeleteBranch(BranchLineInfo selectedBranchInfo)
		{
			IRevLine revLine = selectedBranchInfo.Branch;
			if (!this.branchDeletionApprover.ConfirmBranchDeletion(revLine))
			{
				return;
			}
			VersionControlError versionControlError;
			if (this.progressDialog.Do<Result<Nothing, VersionControlError>>(Resources.BranchManagerFormDeleteBranchProgressDescription, delegate()
			{
				// The repository is resolved inside the task from the current type and address.
				// The request needs an IGitBranch, so the cast throws InvalidCastException for any
				// other rev line type.
				IRemoteRepository repository = this.GetRepository();
				IDeleteBranchOperation operation = this.versionControlManager.GetOperation<IDeleteBranchOperation>(repository.VersionControlSystem);
				string logMessage = string.Format(Resources.BranchManagerFormDeleteBranchLogMessage, revLine.Name);
				DeleteBranchRequest req = new DeleteBranchRequest((IGitBranch)revLine, repository, logMessage);
				return operation.Execute(req);
			}).IsError(out versionControlError))
			{
				this.versionControlErrorManager.HandleErrorInteractive(versionControlError);
				return;
			}
			// The local list is changed only after the server deletion succeeds. The grid reads it
			// back through GetBranchLines.
			this.branches.Remove(selectedBranchInfo);
		}

		/// <summary>
		/// The create form receives the existing non-main branches and whether a Team Server
		/// project is selected. A cancelled form or a failed operation returns null and leaves the
		/// list unchanged.
		/// </summary>
		private BranchLineInfo CreateBranch(IUIFrameworkForm uiForm)
		{
			List<BranchLineInfo> list = this.branches.Where(b => !this.branchLineManager.IsMainLine(b.Branch)).ToList<BranchLineInfo>();
			bool appIsTeamServerApp = this.sprintrProject != null;
			CreateSvnBranchForm createSvnBranchForm = new CreateSvnBranchForm(this.versionControlManager, this.progressDialog, this.versionControlForms, this.branchLineManager, this.projectManager, this.versionControlErrorManager, this.GetRepository(), list, appIsTeamServerApp);
			if (!createSvnBranchForm.ShowEtoDialog())
			{
				return null;
			}
			VersionControlError versionControlError;
			// Creation uses the operation of the chosen repository's system, whichever server type is selected.
			Result<CreateBranchResult, VersionControlError> result = this.progressDialog.Do<Result<CreateBranchResult, VersionControlError>>(Resources.BranchManagerFormCreateBranchProgressDescription, () => this.versionControlManager.GetOperation<ICreateBranchOperation>(createSvnBranchForm.Repository.VersionControlSystem).Execute(new CreateSvnBranchRequest(createSvnBranchForm.NewBranchName, createSvnBranchForm.SourceUri, createSvnBranchForm.SourceCommit, createSvnBranchForm.SourceDescription, createSvnBranchForm.Repository)));
			if (result.IsError(out versionControlError))
			{
				this.versionControlErrorManager.HandleErrorInteractive(versionControlError);
				return null;
			}
			this.selectedBranch = result.OkValue.Branch;
			// DateTime.Now already has Local kind, so ToLocalTime in the grid's date column leaves
			// this timestamp unchanged.
			BranchLineInfo branchLineInfo = new BranchLineInfo(this.selectedBranch, DateTime.Now);
			this.branches.Add(branchLineInfo);
			// Accepting the checkout question records the repository and new branch for the
			// caller. Cancelling the form then closes the dialog while those properties stay set.
			if (this.dialogs.AskQuestion(Resources.BranchManagerFormCreateBranchQuestion))
			{
				this.Repository = createSvnBranchForm.Repository;
				this.BranchToCheckout = this.selectedBranch;
				uiForm.Cancel();
			}
			return branchLineInfo;
		}

		/// <summary>
		/// True only for exactly one selected collaboration branch. ShowEnableCollaborationButton
		/// negates it, so the enable button shows for zero, several or non-collaboration
		/// selections, and CanSetCollaborationMode then disables it unless a single row is
		/// selected.
		/// </summary>
		private bool ShowDisableCollaborationButton(IList<BranchLineInfo> selectedBranches)
		{
			return selectedBranches.Count == 1 && this.IsCollaborationBranch(selectedBranches.Single<BranchLineInfo>().Branch);
		}

		/// <summary>
		/// False when no Team Server project is selected or the last collaboration info retrieval
		/// failed. Otherwise it matches the project ID together with the branch's FullName.
		/// </summary>
		private bool IsCollaborationBranch(IRevLine revLine)
		{
			return this.sprintrProject != null && this.collaborationProjectInfoResult.Successful && this.collaborationProjectInfoResult.Value.ContainsBranch(this.sprintrProject.ProjectID, revLine.FullName);
		}

		private bool ShowEnableCollaborationButton(IList<BranchLineInfo> selectedBranches)
		{
			return !this.ShowDisableCollaborationButton(selectedBranches);
		}

		/// <summary>
		/// Checks in order: the user is signed in, the type is Team Server, and exactly one branch
		/// is selected. Each failed condition carries its own message.
		/// </summary>
		private Result CanSetCollaborationMode(IList<BranchLineInfo> selectedBranches)
		{
			return Result.Conditional(this.signInManager.IsUserSignedIn, Resources.BranchManagerFormSignIn).And(() => Result.Conditional(this.versionControlType == VersionControlType.TeamServer, Resources.BranchManagerFormPrivateServerCollaborationUnsupportedError)).And(() => Result.Conditional(selectedBranches.Count == 1, global::Zenranix.Modeler.VersionControl.View.Properties.Resources.SelectSingleBranchTooltipMessage));
		}

		/// <summary>
		/// Does nothing without a Team Server project or when sign-in is declined or fails. An
		/// operation already in progress on the server gets an info message, and any other failure
		/// gets a warning with a support link.
		/// </summary>
		private void SetCollaborationMode(IRevLine revLine, bool enable)
		{
			if (this.sprintrProject == null || !this.signInManager.SignIn())
			{
				return;
			}
			string description = enable ? Zenranix.Modeler.Properties.Resources.EnablingBranchForWMStepTitle : Zenranix.Modeler.Properties.Resources.DisablingBranchForWMStepTitle;
			string text = enable ? Zenranix.Modeler.Properties.Resources.CannotEnableBranchWMMessage : Zenranix.Modeler.Properties.Resources.CannotDisableBranchWMMessage;
			this.progressDialog.Do(description, delegate()
			{
				IRequestResult requestResult = this.collaborationProvider.TrySetCollaboration(enable, sprintrProject.ProjectID, revLine.FullName);
				if (RequestResult.IsSpecificError(requestResult, ErrorCode.OperationIsInProcess))
				{
					this.dialogs.InfoTopLevel(Zenranix.Modeler.Properties.Resources.RepositoryServiceOperationInProgressMessage);
				}
				else if (!RequestResult.IsSuccess(requestResult))
				{
					this.dialogs.Warning(text, string.Empty, Zenranix.Modeler.Properties.Resources.ContactSupportLink, this.helpPageOpener.SupportPageUrl);
				}
				// Refreshing after every attempt, successful or not, keeps the grid's icons and
				// button visibility in line with the server's state.
				this.UpdateCollaborationStatus();
			});
		}

		/// <summary>
		/// Used as the combo box setter, so choosing a project immediately reloads its branches
		/// through Connect.
		/// </summary>
		private void SetSprintrProject(ISprintrProject _sprintrProject)
		{
			this.sprintrProject = _sprintrProject;
			this.Connect();
		}

		/// <summary>
		/// isAppInitialized goes back to true so the not-initialized messages and validations stay
		/// hidden until a retrieval reports otherwise.
		/// </summary>
		private void ClearBranches()
		{
			this.branches.Clear();
			this.selectedBranch = null;
			this.isAppInitialized = true;
		}

		/// <summary>
		/// Success is judged only by whether any branch was loaded. For example, with Team Server
		/// selected and no project, GetRepository returns null and RetrieveBranches returns null.
		/// The list stays empty, so the error appears with empty details.
		/// </summary>
		private void Connect()
		{
			Exception ex = this.RetrieveBranches();
			if (this.branches.Any<BranchLineInfo>())
			{
				return;
			}
			string message = "Failed to connect to the specified repository.";
			string text;
			if (ex != null)
			{
				text = ex.ToString();
			}
			else
			{
				text = null;
			}
			this.dialogs.Error(message, text ?? string.Empty);
		}

		/// <summary>
		/// Clears first so branches from a previous source never remain. A null repository returns
		/// no exception. Only a ProgressException wrapping a VersionControlException is caught, and
		/// its inner exception is logged and returned; other exceptions propagate.
		/// </summary>
		private Exception RetrieveBranches()
		{
			this.ClearBranches();
			IRemoteRepository repository = this.GetRepository();
			if (repository == null)
			{
				return null;
			}
			try
			{
				ProgressUtil.Do("Retrieving development lines...", delegate()
				{
					// The main line's date adjustment needs the list filled by the first step, so
					// this order must be kept.
					this.RetrieveBranchesStep(repository);
					this.AfterRetrieveBranchesStep(repository);
				});
			}
			catch (ProgressException ex) when (ex.InnerException is VersionControlException)
			{
				LoggerUtil.DebugException(BranchManagerForm.logger, string.Format("Failed to retrieve branches for repository {0}", repository), ex.InnerException);
				return ex.InnerException;
			}
			return null;
		}

		/// <summary>
		/// When collaboration is enabled, the main line's LastChanged is replaced by the time of
		/// the single latest commit at Head. Both Single calls throw InvalidOperationException
		/// unless exactly one main line and one commit are found.
		/// </summary>
		private void AfterRetrieveBranchesStep(IRemoteRepository repository)
		{
			if (!this.collaborationProvider.IsCollaborationEnabled(this.sprintrProject))
			{
				return;
			}
			IList<ICommitInfo> commitHistory = this.svnConnector.GetCommitHistory(repository, this.branchLineManager.GetMainLine(repository.VersionControlSystem), 1, Revision.Head, null, null);
			this.branches.Single((BranchLineInfo x) => this.branchLineManager.IsMainLine(x.Branch)).LastChanged = commitHistory.Single<ICommitInfo>().Time;
		}

		/// <summary>
		/// An operation error is rethrown as VersionControlException, which is the type
		/// RetrieveBranches filters for.
		/// </summary>
		private void RetrieveBranchesStep(IRemoteRepository repository)
		{
			IGetBranchesOperation operation = this.versionControlManager.GetOperation<IGetBranchesOperation>(repository.VersionControlSystem);
			Option<string> revisionStub = Option.None;
			GetBranchesRequest revisionGetBranchesRequest = new GetBranchesRequest(repository, revisionStub);
			Result<GetBranchesResult, VersionControlError> result = operation.Execute(ref revisionGetBranchesRequest);
			if (result.IsError)
			{
				throw new VersionControlException(result.ErrorValue.ErrorMessage);
			}
			// This local variable shadows the field: the raw tuples are read here, and converted
			// entries are added to this.branches.
			IReadOnlyList<ValueTuple<IRevLine, DateTime>> branches = result.OkValue.Branches;
			this.branches.AddRange(from info in branches
			select new BranchLineInfo(info.Item1, info.Item2));
			// The main line becomes the selected branch. Single requires exactly one main line in
			// the result.
			this.selectedBranch = branches.Single(b => this.branchLineManager.IsMainLine(b.Item1)).Item1;
			this.isAppInitialized = result.OkValue.IsAppInitialized;
		}

		/// <summary>
		/// Team Server builds the repository from the selected project, or returns null when none
		/// is selected. Private server always builds an Svn repository from the typed address. A
		/// UriFormatException from the factory yields null, which callers treat as no repository.
		/// </summary>
		private IRemoteRepository GetRepository()
		{
			VersionControlType versionControlType = this.versionControlType;
			IRemoteRepository result;
			if (versionControlType != VersionControlType.TeamServer)
			{
				if (versionControlType != VersionControlType.PrivateServer)
				{
					throw new InvalidOperationException();
				}
				try
				{
					result = this.remoteRepositoryFactory.Create(this.repositoryAddress, VersionControlSystem.Svn);
				}
				catch (UriFormatException)
				{
					result = null;
				}
			}
			else
			{
				if (this.sprintrProject == null)
				{
					return null;
				}
				result = this.remoteRepositoryFactory.Create(this.sprintrProject);
			}
			return result;
		}

		/// <summary>
		/// The result may be a failure, in which case IsCollaborationBranch returns false for every
		/// branch.
		/// </summary>
		internal void UpdateCollaborationStatus()
		{
			this.collaborationProjectInfoResult = this.collaborationProvider.RetrieveProjectInfo();
		}

		/// <summary>
		/// Switching the type drops the project, the address and the branches but loads nothing.
		/// The user must pick a project or press Connect.
		/// </summary>
		private void SetProjectType(VersionControlType _versionControlType)
		{
			this.sprintrProject = null;
			this.repositoryAddress = string.Empty;
			this.ClearBranches();
			this.versionControlType = _versionControlType;
		}

		/// <summary>
		/// Adds nothing when Team Server is restricted. The combo box's button reads "Sign in" or
		/// "Refresh" depending on sign-in state, and both labels run RefreshProjects. Only the
		/// first matching hint is shown: not signed in, no projects, then not initialized.
		/// </summary>
		private void CollectTeamServerControls(IGroup appGroup)
		{
			if (this.marketRestrictions.TeamServerSubversionDisabled)
			{
				return;
			}
			appGroup.AddChoiceControl<ISprintrProject>("Team Server App", this.sprintrConnectorUI.Projects, (ISprintrProject sp) => sp.Name, new ComboBoxAndButtonEditController<ISprintrProject>(this.signInManager.IsUserSignedIn ? "Refresh" : "Sign in", new Action(this.RefreshProjects))).Get(() => this.sprintrProject).Set(new Action<ISprintrProject>(this.SetSprintrProject)).Validate(new Func<Validation>(this.ValidateTeamServerApp));
			if (!this.signInManager.IsUserSignedIn)
			{
				appGroup.AddLabel("Please sign in to view your Team Server Apps.", 0, false).IndentControlMargin();
				return;
			}
			if (this.sprintrConnectorUI.Projects.Count == 0)
			{
				appGroup.AddLabel("It appears that you do not have any Team Server Apps.\r\n\r\nYou can open a local App and upload it to the Team Server, create a new Team Server App, or join an existing one on the online Zenranix Platform.", 0, false).IndentControlMargin();
				return;
			}
			if (!this.isAppInitialized)
			{
				appGroup.AddLabel("The Team Server App that you are opening has not been initialized yet. You can open or create a local App and then upload it to the Team Server by using the menu item 'Version Control > Upload to Version Control Server'.", 0, false).IndentControlMargin();
			}
		}

		/// <summary>
		/// Signs in first and stops if that fails. The project list is refreshed before the
		/// collaboration info, and both steps run in one progress process.
		/// </summary>
		private void RefreshProjects()
		{
			if (!this.signInManager.SignIn())
			{
				return;
			}
			Process process = new Process("Refresh apps", false);
			process.AddStep("Refresh list of apps", false, delegate(IProgressInfo _)
			{
				this.sprintrConnectorUI.RefreshProjects();
			});
			process.AddStep("Refresh app information", false, delegate(IProgressInfo _)
			{
				this.UpdateCollaborationStatus();
			});
			ProgressUtil.Run(process);
		}

		/// <summary>
		/// Returns the first failing check, or null when valid. The initialized check comes before
		/// the branch check, so an uninitialized app gets its own message rather than a retrieval
		/// failure.
		/// </summary>
		private Validation ValidateTeamServerApp()
		{
			if (this.sprintrProject == null)
			{
				return Validation.FromString(ValidationType.Critical, "Please select a Team Server App.");
			}
			if (!this.isAppInitialized)
			{
				return Validation.FromString(ValidationType.Critical, "The selected Team Server App is not initialized.");
			}
			if (!this.branches.Any<BranchLineInfo>())
			{
				return Validation.FromString(ValidationType.Critical, "Failed to retrieve branches for the selected Team Server App.");
			}
			if (this.selectedBranch == null)
			{
				return Validation.FromString(ValidationType.Critical, "Please select a branch for the Team Server App.");
			}
			return null;
		}

		private void CollectPrivateServerControls(IGroup appGroup)
		{
			// Editing the address clears the loaded branches through SetRepositoryAddress, so
			// validation fails until Connect succeeds for the new address.
			appGroup.AddTextBoxAndButton("App repository address", "Connect", new Action(this.Connect), true, false).Get(() => this.repositoryAddress).Set(new Action<string>(this.SetRepositoryAddress)).Focused(true).Validate(new Func<Validation>(this.ValidateAppRepositoryAddress));
			if (!this.isAppInitialized)
			{
				appGroup.AddLabel("The App that you are opening has not been initialized yet. You can open or create a local App and then upload it to the version control server by using the menu item 'Version Control > Upload to Version Control Server'.", 0, false).IndentControlMargin();
			}
		}

		private void SetRepositoryAddress(string address)
		{
			this.repositoryAddress = address;
			this.ClearBranches();
		}

		/// <summary>
		/// An empty branch list is checked first, so an address that was never connected, or failed
		/// to connect, is reported as invalid.
		/// </summary>
		private Validation ValidateAppRepositoryAddress()
		{
			if (!this.branches.Any<BranchLineInfo>())
			{
				return Validation.FromString(ValidationType.Critical, "Please enter a valid App repository address.");
			}
			if (!this.isAppInitialized)
			{
				return Validation.FromString(ValidationType.Critical, "The specified App repository is not initialized.");
			}
			if (this.selectedBranch == null)
			{
				return Validation.FromString(ValidationType.Critical, "Please select a branch for the App.");
			}
			return null;
		}

		/// <summary>
		/// Falls back to the first available type, with Team Server ahead of Private Server, and
		/// loads collaboration info unless the market restriction disables it. First throws when no
		/// type is available.
		/// </summary>
		public override void OnLoad()
		{
			if (!this.AvailableTypes.Contains(this.versionControlType))
			{
				this.versionControlType = this.AvailableTypes.First<VersionControlType>();
			}
			if (!this.marketRestrictions.StudioToStudioProCollaborationDisabled)
			{
				ProgressUtil.Do("Retrieving app information...", delegate()
				{
					this.UpdateCollaborationStatus();
				});
			}
			base.OnLoad();
		}

		/// <summary>
		/// Set only by CreateBranch when the user chooses to check out the new branch. They stay
		/// null otherwise.
		/// </summary>
		public IRemoteRepository Repository { get; private set; }

		public IRevLine BranchToCheckout { get; private set; }

		/// <summary>
		/// Re-evaluated on each enumeration from the current restriction and setting. The order is
		/// Team Server, then Private Server, and the sequence may be empty.
		/// </summary>
		private IEnumerable<VersionControlType> AvailableTypes
		{
			get
			{
				if (!this.marketRestrictions.TeamServerSubversionDisabled)
				{
					yield return VersionControlType.TeamServer;
				}
				if (this.modelerSettingsManager.Settings.EnablePrivateVersionControl)
				{
					yield return VersionControlType.PrivateServer;
				}
				yield break;
			}
		}

		private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

		private readonly ILocalCheckoutFactory localCheckoutFactory;

		private readonly IModelerSettingsManager modelerSettingsManager;

		private readonly IDialogs dialogs;

		private readonly ISprintrConnector sprintrConnector;

		private readonly IProgressDialog progressDialog;

		private readonly IHelpPageOpener helpPageOpener;

		private readonly IVersionControlForms versionControlForms;

		private readonly ISprintrConnectorUI sprintrConnectorUI;

		private readonly IRemoteRepositoryFactory remoteRepositoryFactory;

		private readonly ISignInManager signInManager;

		private readonly IBranchLineManager branchLineManager;

		private readonly ISvnConnector svnConnector;

		private readonly IVersionControlManager versionControlManager;

		private readonly ICollaborationProvider collaborationProvider;

		private readonly IBranchDeletionApprover branchDeletionApprover;

		private readonly IProjectManager projectManager;

		private readonly IVersionControlErrorManager versionControlErrorManager;

		private readonly IMarketRestrictions marketRestrictions;

		/// <summary>
		/// Shared by retrieval, creation, deletion, the grid and the validators; it is cleared only
		/// through ClearBranches.
		/// </summary>
		private readonly List<BranchLineInfo> branches;

		private VersionControlType versionControlType;

		private ISprintrProject sprintrProject;

		/// <summary>
		/// Set to the main line on retrieval and to the new branch on creation. The validators
		/// require it to be non-null.
		/// </summary>
		private IRevLine selectedBranch;

		private Result<CollaborationProjectInfo> collaborationProjectInfoResult;

		public string repositoryAddress { get; private set; }

		/// <summary>
		/// Starts true and is reset to true on every clear, so only a successful retrieval can
		/// report an uninitialized app.
		/// </summary>
		private bool isAppInitialized = true;
	}
}
