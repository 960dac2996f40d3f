/*
 * Builds sign-in windows on the GUI thread and picks the implementation from the command-line
 * options. When ExternalBrowserSignInOption is given, it creates a SignInMessageControl and wraps
 * it in a SignInMessageDialog that closes when the control raises Close. Otherwise it gets a
 * redirect handler from the callback handler and builds a SignInDialog with the custom scheme
 * handlers. Startup and on-demand creation share one path and differ only in the auto-sign-in
 * flag. The constructor only stores its dependencies to hand on to these windows.
 */
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.WebView;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.Processes;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.UserManagement.Views
{
	[Service]
	internal class SignInWindowFactory : ISignInWindowFactory
	{
		private readonly IOptionProvider optionProvider;
		private readonly IModelerSettingsManager modelerSettingsManager;
		private readonly IProxySettingsDialogFactory proxySettingsDialogFactory;
		private readonly IUrlOpener urlOpener;
		private readonly IAuthorizeCallBackHandler authorizeCallBackHandler;
		private readonly IContextCreator contextCreator;
		private readonly IAuthorizeRedirectListener authorizeRedirectListener;
		private readonly IProcessRunner processRunner;
		private readonly IGuiThreadExecutor guiThreadExecutor;
		private readonly IDialogs dialogs;
		private readonly IDialogManager dialogManager;
		private readonly IApplicationManager applicationManager;
		/// <summary>
		/// Handed only to SignInDialog, on the path without the external-browser option.
		/// </summary>
		private readonly IEnumerable<ICefSchemeHandler> customSchemeHandlers;

		public SignInWindowFactory(
				IOptionProvider optionProvider,
				IModelerSettingsManager modelerSettingsManager,
				IProxySettingsDialogFactory proxySettingsDialogFactory,
				IUrlOpener urlOpener,
				IAuthorizeCallBackHandler authorizeCallBackHandler,
				IContextCreator contextCreator,
				IAuthorizeRedirectListener authorizeRedirectListener,
				IProcessRunner processRunner,
				IGuiThreadExecutor guiThreadExecutor,
				IDialogs dialogs,
				IDialogManager dialogManager,
				IApplicationManager applicationManager,
				IEnumerable<ICefSchemeHandler> customSchemeHandlers)
		{
			this.optionProvider = optionProvider;
			this.modelerSettingsManager = modelerSettingsManager;
			this.proxySettingsDialogFactory = proxySettingsDialogFactory;
			this.urlOpener = urlOpener;
			this.authorizeCallBackHandler = authorizeCallBackHandler;
			this.contextCreator = contextCreator;
			this.authorizeRedirectListener = authorizeRedirectListener;
			this.processRunner = processRunner;
			this.guiThreadExecutor = guiThreadExecutor;
			this.dialogs = dialogs;
			this.dialogManager = dialogManager;
			this.applicationManager = applicationManager;
			this.customSchemeHandlers = customSchemeHandlers;
		}

		public ISignInWindow CreateAsStartupDialog(Action onClosed)
		{
			// Startup creation always passes false for auto sign-in.
			return createDialog(onClosed, false);
		}

		public ISignInWindow CreateAsDialog(Action onClosed, bool isAutoSignIn)
		{
			return createDialog(onClosed, isAutoSignIn);
		}

		private ISignInWindow createDialog(Action onClosed, bool isAutoSignIn)
		{
			// All construction runs through the GUI thread executor, which returns the built
			// window to the caller.
			return guiThreadExecutor.Execute<ISignInWindow>(() =>
			{
				if (optionProvider.Options.IsOptionSpecified<ExternalBrowserSignInOption>())
				{
					var control = createControl(isAutoSignIn);
					// onClosed goes to the dialog; the control itself only signals Close.
					SignInMessageDialog dialog = new SignInMessageDialog(dialogManager, control, onClosed)
					{
						ID = "SignInDialog"
					};
					// Links the control's Close event to the dialog, so the control can end its
					// own dialog.
					control.Close += () => dialog.Close();
					return dialog;
				}
				else
				{
					// Result blocks the GUI-thread call until the handler exists; a failure
					// surfaces as an AggregateException.
					var authorizeRedirectHandler = authorizeCallBackHandler.CreateAuthorizeRedirectHandlerAsync().Result;
					// isAutoSignIn is not passed here; it affects only the external-browser path.
					return new SignInDialog(applicationManager, modelerSettingsManager, proxySettingsDialogFactory, urlOpener, customSchemeHandlers, authorizeRedirectHandler, onClosed);
				}
			});
		}

		private ISignInControl createControl(bool isAutoSignIn)
		{
			// The control gets the redirect listener, context creator and process runner, which
			// only this path uses, plus the auto-sign-in flag.
			return new SignInMessageControl(authorizeCallBackHandler, authorizeRedirectListener, contextCreator, processRunner, modelerSettingsManager, proxySettingsDialogFactory, dialogs, isAutoSignIn);
		}
	}
}
