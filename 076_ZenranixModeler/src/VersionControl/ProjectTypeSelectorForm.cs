/*
 * Shared logic for forms that choose where an App is stored: a Team Server project, a repository
 * at a typed address, or local disk. Subclasses list the allowed types and may add local-disk
 * controls, and CollectBaseControls builds the group for the current type. Choosing a Team Server
 * project or pressing Connect runs RetrieveBranches, which refills the shared branch list with
 * trunk first, selects trunk and records whether trunk's remote directory is empty. Changing the
 * type or the address clears that state, and the validators block the form until branches exist
 * and trunk is not empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Sprintr;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Utility.Gui;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Common;

namespace Zenranix.Modeler.VersionControl
{
	public abstract class ProjectTypeSelectorForm : DefaultFormSpec
	{
		[NotNull]
		private readonly ISprintrConnectorUI sprintrConnectorUI;
		[NotNull]
		private readonly Zenranix.Modeler.UserManagement.ISignInManager signInManager;
		[NotNull]
		private readonly IDialogs dialogs;
		[NotNull]
		private readonly ISvnConnectorFactory svnConnectorFactory;
		[NotNull]
		private readonly IWorkingCopyFactory workingCopyFactory;

		/// <summary>
		/// Set by RetrieveBranches from the remote check on trunk and reset to false by
		/// ClearBranches; drives both the hint labels and the blocking validations.
		/// </summary>
		protected bool isTrunkEmpty = false;
		protected string repositoryAddress;

		protected VersionControlType versionControlType;
		protected ISprintrProject sprintrProject;
		/// <summary>
		/// Null until a retrieval succeeds and selects trunk; GetWorkingCopy passes it on as the
		/// line to build the working copy for.
		/// </summary>
		protected IRevLine branch = null;
		/// <summary>
		/// Created once and never replaced, only cleared and refilled; an empty list means no
		/// successful retrieval for the current project or address.
		/// </summary>
		protected readonly List<IRevLine> branches;

		protected ProjectTypeSelectorForm([NotNull] ISprintrConnectorUI sprintrConnectorUI, [NotNull] Zenranix.Modeler.UserManagement.ISignInManager signInManager, [NotNull] IDialogs dialogs, [NotNull] ISvnConnectorFactory svnConnectorFactory, [NotNull] IWorkingCopyFactory workingCopyFactory)
		{
			if (sprintrConnectorUI == null)
			{
				throw new ArgumentNullException("sprintrConnectorUI");
			}
			if (signInManager == null)
			{
				throw new ArgumentNullException("signInManager");
			}
			if (dialogs == null)
			{
				throw new ArgumentNullException("dialogs");
			}
			if (svnConnectorFactory == null)
			{
				throw new ArgumentNullException("svnConnectorFactory");
			}
			if (workingCopyFactory == null)
			{
				throw new ArgumentNullException("workingCopyFactory");
			}

			this.sprintrConnectorUI = sprintrConnectorUI;
			this.signInManager = signInManager;
			this.dialogs = dialogs;
			this.svnConnectorFactory = svnConnectorFactory;
			this.workingCopyFactory = workingCopyFactory;
			this.branches = new List<IRevLine>();
		}

		protected IGroup CollectBaseControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			var appGroup = GroupUtil.AddGroupBox(grp, "Where is your App stored?");

			// Radio buttons appear only when more than one type is offered; otherwise
			// versionControlType keeps its current value, which for a fresh field is TeamServer,
			// the enum's zero value.
			if (AvailableTypes.Count() > 1)
			{
				GroupUtil.AddRadioButtons(appGroup, "Version Control Type", AvailableTypes, EnumUtil.GetCaption).ShowLabel(false)
									.Get(() => versionControlType)
													 .Set(v => SetProjectType(v, uiForm));
			}

			// Only the current type's controls are built; an enum value not listed here throws.
			switch (versionControlType)
			{
				case VersionControlType.TeamServer:
					CollectTeamServerControls(appGroup);
					break;
				case VersionControlType.PrivateServer:
					CollectPrivateServerControls(appGroup);
					break;
				case VersionControlType.None:
					CollectLocalProjectControls(appGroup, uiForm);
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
			return appGroup;
		}

		protected abstract IEnumerable<VersionControlType> AvailableTypes { get; }

		protected virtual void CollectLocalProjectControls(IGroup appGroup, IUIFrameworkForm uiForm)
		{
		}

		/// <summary>
		/// Clears the Team Server choice, the address and the retrieved branches before storing the
		/// new type, so no state from the previous type survives the switch.
		/// </summary>
		protected virtual void SetProjectType(VersionControlType _versionControlType, IUIFrameworkForm form)
		{
			sprintrProject = null;
			repositoryAddress = "";

			ClearBranches();

			versionControlType = _versionControlType;
		}

		private void CollectTeamServerControls([NotNull] IGroup appGroup)
		{
			// The caption is fixed when the control is built, Refresh when signed in and Sign in
			// otherwise, and both run RefreshProjects. A selection goes through SetSprintrProject,
			// which fetches that project's branches at once.
			GroupUtil.AddChoiceControl(appGroup, "Team Server App", sprintrConnectorUI.Projects, sp => sp.Name, new ComboBoxAndButtonEditController<ISprintrProject>(signInManager.IsUserSignedIn ? "Refresh" : "Sign in", () => sprintrConnectorUI.RefreshProjects()))
					  .Get(() => sprintrProject)
					  .Set(SetSprintrProject)
					  .Validate(ValidateTeamServerApp);

			// At most one hint is shown, checked in this order: not signed in, no projects, then
			// an uninitialized trunk.
			if (!signInManager.IsUserSignedIn)
			{
				GroupUtil.AddLabel(appGroup, "Please sign in to view your Team Server Apps.").IndentControlMargin();
			}
			else if (sprintrConnectorUI.Projects.Count == 0)
			{
				GroupUtil.AddLabel(appGroup, "It appears that you do not have any Team Server Apps.\r\n\r\nYou can open a local App and upload it to the Team Server, create a new Team Server App, or join an existing one on the online Zenranix Platform.").IndentControlMargin();
			}
			else if (isTrunkEmpty)
			{
				GroupUtil.AddLabel(appGroup, "The Team Server App that you are opening has not been initialized yet. You can open or create a local App and then upload it to the Team Server by using the menu item 'Project > More Versioning > Upload to Version Control Server'.").IndentControlMargin();
			}
		}

		[CanBeNull]
		private Validation ValidateTeamServerApp()
		{
			if (sprintrProject == null)
			{
				return new Validation(ValidationType.BlockingError, "Please select a Team Server App.");
			}
			if (!branches.Any())
			{
				return new Validation(ValidationType.BlockingError, "Could not retrieve the development lines of the selected Team Server App.");
			}
			if (isTrunkEmpty)
			{
				return new Validation(ValidationType.BlockingError, "The selected Team Server App is not initialized.");
			}
			return null;
		}

		private void CollectPrivateServerControls([NotNull] IGroup appGroup)
		{
			// Typing only stores the address; the Connect button triggers retrieval.
			// SetRepositoryAddress drops earlier branches, so a list fetched for an old address
			// cannot validate an edited one.
			GroupUtil.AddTextBoxAndButton(appGroup, "App repository address", "Connect", Connect, true)
					  .Get(() => repositoryAddress)
					  .Set(SetRepositoryAddress)
					  .Focused()
					  .Validate(ValidateAppRepositoryAddress);

			if (isTrunkEmpty)
			{
				GroupUtil.AddLabel(appGroup, "The App that you are opening has not been initialized yet. You can open or create a local App and then upload it to the version control server by using the menu item 'Project > More Versioning > Upload to Version Control Server'.").IndentControlMargin();
			}
		}

		[CanBeNull]
		private Validation ValidateAppRepositoryAddress()
		{
			if (!branches.Any())
			{
				return new Validation(ValidationType.BlockingError, "Please enter a valid App repository address.");
			}
			if (isTrunkEmpty)
			{
				return new Validation(ValidationType.BlockingError, "The specified App repository is not initialized.");
			}
			return null;
		}

		/// <summary>
		/// A null project makes GetRepository return null, so retrieval ends with an empty list and
		/// no message. A returned exception is shown in a dialog, not rethrown.
		/// </summary>
		public void SetSprintrProject(ISprintrProject _sprintrProject)
		{
			sprintrProject = _sprintrProject;

			var exception = RetrieveBranches();
			if (exception != null)
			{
				dialogs.Info("Failed to connect to the Team Server.", exception.ToString());
			}
		}

		private void SetRepositoryAddress(string address)
		{
			repositoryAddress = address;

			ClearBranches();
		}

		/// <summary>
		/// The failure dialog depends on the empty list, not on the exception, so an unparseable
		/// address, which yields no exception, still shows it with an empty message.
		/// </summary>
		private void Connect()
		{
			var exception = RetrieveBranches();

			if (!branches.Any())
			{
				var message = exception != null ? exception.ToString() : "";

				dialogs.Info("Failed to connect to the specified server.", message);
			}
		}

		[CanBeNull]
		protected Exception RetrieveBranches()
		{
			// Clearing first means a failed retrieval leaves an empty list, which the validators
			// report as an error.
			ClearBranches();

			var repository = GetRepository();
			if (repository == null)
			{
				return null;
			}

			try
			{
				ProgressUtil.Do("Retrieving development lines...", () =>
				{
					using (ISvnConnector connector = svnConnectorFactory.Create())
					{
						var b = connector.GetBranches(repository);
						// Trunk always goes first and is selected before the emptiness check,
						// because GetWorkingCopy builds that URL from the current branch;
						// reversing the order would check no line or a stale one.
						branches.Add(TrunkRevLine.Instance);
						branches.AddRange(b);

						SetBranch(TrunkRevLine.Instance);

						isTrunkEmpty = connector.IsRemoteDirectoryEmpty(GetWorkingCopy().Url);
					}
				});
			}
			catch (ProgressException e) when (e.InnerException is VersionControlException)
			{
				return e.InnerException;
			}

			return null;
		}

		private void ClearBranches()
		{
			branches.Clear();
			branch = null;
			isTrunkEmpty = false;
		}

		[CanBeNull]
		protected IWorkingCopy GetWorkingCopy()
		{
			var repository = GetRepository();
			if (repository != null)
			{
				return workingCopyFactory.Create(new Uri(repository.RootUrl), branch);
			}

			return null;
		}

		[CanBeNull]
		protected IRevRepository GetRepository()
		{
			switch (versionControlType)
			{
				case VersionControlType.TeamServer:
					if (sprintrProject != null)
					{
						return new RevSvnRepository(new Uri(sprintrProject.SvnLocation));
					}
					break;
				case VersionControlType.PrivateServer:
					try
					{
						var trimmedRepoUrl = repositoryAddress;
						if (!trimmedRepoUrl.EndsWith("/"))
						{
							trimmedRepoUrl += "/";
						}

						return new RevSvnRepository(new Uri(trimmedRepoUrl));
					}
					catch (UriFormatException)
					{
						return null;
					}
				default:
					throw new InvalidOperationException();
			}
			return null;
		}

		/// <summary>
		/// Overrides run inside the progress callback of RetrieveBranches, once per successful
		/// fetch, always with trunk.
		/// </summary>
		protected virtual void SetBranch(IRevLine newBranch)
		{
			branch = newBranch;
		}
	}
}
