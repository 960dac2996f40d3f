/*
 * Shows the sign-in window at startup or whenever the sign-in manager raises SignInRequested, and
 * ties the callback handler's events to the window that is open. Each show creates a fresh window
 * through the factory and subscribes both handlers; the window's close callback unsubscribes them
 * and clears the field, so subscriptions last only while a window is open. A successful callback
 * closes the window on the GUI thread. A failed one shows the error and cancels the window, except
 * when external-browser sign-in is selected.
 */
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.WebView;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Processes;
using System;

namespace Zenranix.Modeler.UserManagement.Views
{
	[Service]
	internal class SignInUI : ISignInUI
	{
		private readonly ISignInWindowFactory signInWindowFactory;
		private readonly IGuiThreadExecutor guiThreadExecutor;
		private readonly IDialogs dialogs;
		private readonly IAuthorizeCallBackHandler authorizeCallBackHandler;
		private readonly IOptionProvider optionProvider;
		/// <summary>
		/// Set on each show and cleared by handleCloseSignInDialog; the callback handlers act on
		/// it.
		/// </summary>
		private ISignInWindow signInWindow;
		private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

		public SignInUI(
			ISignInManager signInManager,
			ISignInWindowFactory signInWindowFactory,
			IGuiThreadExecutor guiThreadExecutor,
			IDialogs dialogs,
			IAuthorizeCallBackHandler authorizeCallBackHandler,
			IOptionProvider optionProvider)
		{
			this.signInWindowFactory = signInWindowFactory;
			this.guiThreadExecutor = guiThreadExecutor;
			this.dialogs = dialogs;
			this.authorizeCallBackHandler = authorizeCallBackHandler;
			this.optionProvider = optionProvider;

			// Subscribed once in the constructor, so every later sign-in request opens a new
			// dialog.
			signInManager.SignInRequested += ShowSignInDialog;
		}

		public void ShowStartupSignInDialog()
		{
			signInWindow = signInWindowFactory.CreateAsStartupDialog(handleCloseSignInDialog);
			// Subscribing after the window is created gives the handlers a window to close or
			// cancel.
			bindCallBackHandlers();
			signInWindow.ShowDialog();
		}

		private void ShowSignInDialog(bool isAutoSignIn)
		{
			signInWindow = signInWindowFactory.CreateAsDialog(handleCloseSignInDialog, isAutoSignIn);
			bindCallBackHandlers();
			try
			{
				signInWindow.ShowDialog();
			}
			catch (InvalidOperationException) { }
		}

		private void bindCallBackHandlers()
		{
			authorizeCallBackHandler.AuthorizeCallBackSucceeded += handleAuthorizeCallBackSucceeded;
			authorizeCallBackHandler.AuthorizeCallBackFailed += handleCustomSchemaFailed;
		}

		private void handleCloseSignInDialog()
		{
			// Mirrors bindCallBackHandlers so repeated shows do not stack duplicate subscriptions.
			authorizeCallBackHandler.AuthorizeCallBackSucceeded -= handleAuthorizeCallBackSucceeded;
			authorizeCallBackHandler.AuthorizeCallBackFailed -= handleCustomSchemaFailed;
			signInWindow = null;
		}

		private void handleAuthorizeCallBackSucceeded()
		{
			logger.Info("Handling the SSO callback request succeeded.");
			// Close is marshalled to the GUI thread because the event can arrive on another
			// thread.
			guiThreadExecutor.Execute(new Action(signInWindow.Close));
		}

		private void handleCustomSchemaFailed(string errorMessage, string errorDetails)
		{
			logger.Error("Handling the SSO callback request failed.");
			// With the external-browser option the failure is only logged here; otherwise the user
			// sees the message and the window is cancelled.
			if (!(optionProvider.Options.IsOptionSpecified<ExternalBrowserSignInOption>()))
			{
				dialogs.Info(errorMessage, errorDetails);
				guiThreadExecutor.Execute(new Action(signInWindow.Cancel));
			}
		}
	}
}
