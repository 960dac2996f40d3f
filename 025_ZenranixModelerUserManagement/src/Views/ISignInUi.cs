/*
 * Contract for showing the sign-in dialog used at application startup.
 */
using Eto.Forms;

namespace Zenranix.Modeler.UserManagement.Views
{
	public interface ISignInUI
	{
		void ShowStartupSignInDialog();
	}
}
