/*
 * Exposes the connector's project list to the UI and turns authentication and connector failures
 * during a refresh into info dialogs instead of exceptions. RefreshProjectsWithProgress requires a
 * successful sign-in and then runs RefreshProjects inside the progress dialog. Projects reads
 * straight from the connector, so it reflects whatever the last refresh left.
 */
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Sprintr
{
	[Service]
	class SprintrConnectorUI : ISprintrConnectorUI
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

		public ReadOnlyList<ISprintrProject> Projects => sprintrConnector.Projects;

		public void RefreshProjects()
		{
			try
			{
				sprintrConnector.RefreshProjects();
			}
			catch (SprintrAuthenticationException)
			{
				dialogs.Info(Resources.NoAccessToPlatformMessage);
			}
			catch (SprintrConnectorException exception)
			{
				// The full exception text goes into the dialog as detail. Exception types other
				// than the two caught here propagate to the caller.
				dialogs.Info(Resources.ErrorWhileRetrievingTeamServerProjectMessage, exception.ToString());
			}
		}

		public void RefreshProjectsWithProgress()
		{
			// If sign-in is refused, nothing is fetched and no dialog is shown.
			if (!signInManager.SignIn())
				return;

			progressDialog.Do(Resources.RetrieveTeamServerProjectsStepDescription, RefreshProjects);
		}
	}
}
