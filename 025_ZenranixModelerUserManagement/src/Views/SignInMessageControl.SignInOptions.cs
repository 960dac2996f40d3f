/*
 * Lists the four actions offered after a sign-in error: offline, reload, error, proxy settings.
 */
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility.Processes;

namespace Zenranix.Modeler.UserManagement.Views
{
	public enum SignInErrorOperation
	{
		WorkOffline,
		Reload,
		ShowError,
		OpenProxySettings
	}
}
