/*
 * Contracts for a modal sign-in window and a factory creating it for startup or on-demand use.
 */
using System;

namespace Zenranix.Modeler.UserManagement.Views
{
	internal interface ISignInWindow
	{
		bool ShowDialog();

		void Close();

		void Cancel();
	}

	internal interface ISignInWindowFactory
	{
		ISignInWindow CreateAsStartupDialog(Action onClosed);
		ISignInWindow CreateAsDialog(Action onClosed, bool isAutoSignIn);
	}
}
