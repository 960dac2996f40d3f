/*
 * Wraps the connector's project refresh for the user interface, showing connector failures as info
 * dialogs instead of letting them propagate. The progress variant signs in first, stops if sign-in
 * fails, and otherwise runs the same refresh inside a progress dialog. Projects reads straight
 * through to the connector.
 */
namespace Zenranix.Modeler.Sprintr
{
	using Zenranix.Modeler.Core.Gui;
	using Zenranix.Modeler.SprintrConnector;
	using Zenranix.Modeler.UserManagement;
	using Zenranix.Modeler.Utility;
	using Zenranix.Modeler.Properties;

	[Service]
	internal class SprintrConnectorUI : ISprintrConnectorUI
	{
		private readonly ISignInManager signInManager;
		private readonly ISprintrConnector sprintrConnector;
		private readonly IDialogs dialogs;
		private readonly IProgressDialog progressDialog;

		public SprintrConnectorUI(ISignInManager signInManager, ISprintrConnector sprintrConnector, IDialogs dialogs, IProgressDialog progressDialog)
		{
			this.signInManager = signInManager;
			this.sprintrConnector = sprintrConnector;
			this.dialogs = dialogs;
			this.progressDialog = progressDialog;
		}

		public ReadOnlyList<ISprintrProject> Projects => this.sprintrConnector.Projects;

		public void RefreshProjects()
		{
			// The authentication subtype is caught before its base type, so it gets its own access
			// message; the reverse order would not compile.
			try
			{
				this.sprintrConnector.RefreshProjects();
			}
			catch (SprintrAuthenticationException)
			{
				this.dialogs.Info(Resources.NoAccessToPlatformMessage);
			}
			catch (SprintrConnectorException ex)
			{
				this.dialogs.Info(Resources.ErrorWhileRetrievingTeamServerProjectMessage, ex.ToString());
			}
		}

		public void RefreshProjectsWithProgress()
		{
			if (!this.signInManager.SignIn())
				return;
			this.progressDialog.Do(Resources.RetrieveTeamServerProjectsStepDescription, this.RefreshProjects);
		}
	}
}
