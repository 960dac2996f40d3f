/*
 * Drives sign-in through the system browser and shows a panel with a banner beside a column of
 * instructions that changes. After the panel loads, InitializeSignInAsync picks a screen from the
 * AuthorizeContext: the offline screen, the error screen, an intro, or sign-in straight away.
 * Sign-in runs a redirect listener that is given the means to open the browser at the authorize
 * URL. Across all instances only one listener runs at a time, guarded by a static semaphore and by
 * a cancellation token that every reload replaces. Buttons on the intro and error screens go
 * through CancelAndReloadAsync, which refreshes the retrieve context and repeats the same
 * selection. Callback failures reported by the handler switch the panel to the error screen, and
 * UI changes are posted with AsyncInvoke because they can follow awaits that leave the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Eto.Drawing;
using Eto.Forms;
using KeyEventArgs = Eto.Forms.KeyEventArgs; // the Eto key event, read with Eto Keys
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UserManagement.Properties;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Processes;
using System.Threading;
using System.Threading.Tasks;

namespace Zenranix.Modeler.UserManagement.Views
{
    internal class SignInMessageControl : Eto.Forms.Panel, ISignInControl
    {
        public event Action Close;

        private readonly IAuthorizeCallBackHandler authorizeCallBackHandler;
        private readonly IAuthorizeRedirectListener authorizeRedirectListener;
        private readonly IContextCreator contextCreator;
        private readonly IProcessRunner processRunner;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IProxySettingsDialogFactory proxySettingsDialogFactory;
        private readonly IDialogs dialogs;
        private readonly bool isAutoSignIn;
        private readonly AuthorizeContext authorizeContext;
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Static, so every instance shares it. A second control waits here until the first
        /// listener finishes or until its own wait is cancelled.
        /// </summary>
        private static readonly SemaphoreSlim semaphore = new SemaphoreSlim(1);
        /// <summary>
        /// Replaced on each reload. Cancelling the old source stops a pending semaphore wait or a
        /// listener started with its token.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
        private readonly Image signInBanner = Theming.ImageConverter.ToEtoImage(Resources.SignInBanner);
        /// <summary>
        /// Title and description for each error screen. CreateErrorContent indexes the dictionary
        /// directly, so a state missing here throws KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<SignInErrorState, Tuple<string, string>> signInErrorsMessagesDictionary = new Dictionary<SignInErrorState, Tuple<string, string>>
        {
            { SignInErrorState.Offline, new Tuple<string, string>("You are offline", "We can't log you in because you are not connected to the internet.") },
            { SignInErrorState.Error, new Tuple<string, string>("We're sorry", "Something went wrong here, it might be something on our end.") },
            { SignInErrorState.AddressAlreadyInUse, new Tuple<string, string>("We're sorry", "We can't log you in because another log in process is already in progress.") },
        };
        /// <summary>
        /// True until the intro or an error screen has been built. While it is true and sign-in is
        /// not automatic, the intro is shown instead of starting the listener.
        /// </summary>
        private bool isFirstLoad;
        /// <summary>
        /// Set after proxy settings are saved, so the next error screen can tell the user those
        /// credentials failed.
        /// </summary>
        private bool isAfterEnteringProxyCredentials;
        private StackLayout mainLayout;
        private StackLayout instructionsLayout;
        /// <summary>
        /// Message and details from the last callback failure. ShowError reads it, and each reload
        /// clears it.
        /// </summary>
        private Tuple<string, string> authorizeCallBackError;

        private const int PADDING = 8;
        private const int CONTENT_WIDTH = 440;
        private const int CONTENT_HEIGHT = 640;

        private const int CLIENT_SIZE_WIDTH = 904;
        private const int CLIENT_SIZE_HEIGHT = 656;

        public SignInMessageControl(
            IAuthorizeCallBackHandler authorizeCallBackHandler,
            IAuthorizeRedirectListener authorizeRedirectListener,
            IContextCreator contextCreator,
            IProcessRunner processRunner,
            IModelerSettingsManager modelerSettingsManager,
            IProxySettingsDialogFactory proxySettingsDialogFactory,
            IDialogs dialogs,
            bool isAutoSignIn)
        {
            this.authorizeCallBackHandler = authorizeCallBackHandler;
            this.authorizeRedirectListener = authorizeRedirectListener;
            this.contextCreator = contextCreator;
            this.processRunner = processRunner;
            this.modelerSettingsManager = modelerSettingsManager;
            this.proxySettingsDialogFactory = proxySettingsDialogFactory;
            this.dialogs = dialogs;
            this.isAutoSignIn = isAutoSignIn;
            // Clears the creator's earlier state, then blocks on building the authorize context,
            // so construction does not finish until the context exists.
            contextCreator.Clear();
            authorizeContext = contextCreator.CreateAuthorizeContextAsync().Result;
            isFirstLoad = true;
        }

        public void Initialize(Screen screen)
        {
            // Subscribed here and removed in Dispose.
            authorizeCallBackHandler.AuthorizeCallBackFailed += OnAuthorizeCallBackFailed;
            Content = CreateContent();
            ClientSize = new Size(CLIENT_SIZE_WIDTH, CLIENT_SIZE_HEIGHT);
        }

        private Control CreateContent()
        {
            mainLayout = new StackLayout
            {
                Style = "SignInPanelStyle",
            };
            mainLayout.Items.Add(new ImageView
            {
                Image = signInBanner,
                Size = new Size(CONTENT_WIDTH, CONTENT_HEIGHT),
            });
            instructionsLayout = new StackLayout
            {
                Style = "SignInInstructionsStyle",
            };
            // The token is captured now, so the LoadComplete handler keeps using the first
            // source's token. The first reload cancels that token.
            var cancellationToken = cancellationTokenSource.Token;
            LoadComplete += async (s, e) => await InitializeSignInAsync(cancellationToken);
            Load += (s, e) =>
            {
                // Escape pressed in the parent raises Close through OnKeyDown.
                Parent.KeyDown += OnKeyDown;
            };
            mainLayout.Items.Add(new StackLayoutItem(instructionsLayout, VerticalAlignment.Center, false));
            return mainLayout;
        }

        private async Task InitializeSignInAsync(CancellationToken cancellationToken)
        {
            LoggerUtil.Debug(logger, "External browser SSO initialized.");
            // The URL doubles as state. If it equals OfflineSsoUrl the offline screen is shown, if
            // it equals ErrorUrl the error screen is shown, and any other URL proceeds to sign-in.
            if (authorizeContext.Url.Equals(authorizeContext.OfflineSsoUrl))
            {
                LoggerUtil.Debug(logger, "Showing the offline SSO dialog.");
                Application.Instance.AsyncInvoke(() => this.CreateErrorContent(SignInErrorState.Offline));
            }
            else if (authorizeContext.Url.Equals(authorizeContext.ErrorUrl))
            {
                LoggerUtil.Debug(logger, "Showing the error SSO dialog.");
                Application.Instance.AsyncInvoke(() => this.CreateErrorContent(SignInErrorState.Error));
            }
            else
            {
                // On the first load, a manual sign-in stops at the intro screen, whose button
                // reloads with isFirstLoad already false. An automatic sign-in shows 'Launching
                // browser' and goes on into the listener.
                if (isFirstLoad)
                {
                    if (isAutoSignIn)
                    {
                        LoggerUtil.Debug(logger, "Showing the 'Launching browser' dialog.");
                        Application.Instance.AsyncInvoke(() => this.CreateTitleAndDescription("Launching browser...", "We’ll open the browser for you so you can focus on signing in!"));
                    }
                    else
                    {
                        LoggerUtil.Debug(logger, "Showing the 'Go To Web Sign-in' dialog.");
                        Application.Instance.AsyncInvoke(() => this.CreateGoToWebSignInContent());
                        return;
                    }
                }
                await PerformSignInAsync(cancellationToken);
                // An ErrorState left on the context after listening is turned into its error
                // screen.
                if (authorizeContext.ErrorState != null)
                {
                    Application.Instance.AsyncInvoke(() => CreateErrorContent(authorizeContext.ErrorState.Value));
                }
            }
        }

        private async Task PerformSignInAsync(CancellationToken cancellationToken)
        {
            // Tracks whether the semaphore was taken, so finally releases only what this call
            // acquired. A wait cancelled by a reload throws before this is set.
            var acquired = false;
            try
            {
                await semaphore.WaitAsync(cancellationToken);
                acquired = true;
                // A reload can cancel the token after the semaphore is acquired. Returning here
                // skips the listener for an attempt that a newer one has replaced.
                if (cancellationToken.IsCancellationRequested)
                {
                    return;
                }
                // The listener gets the browser opener as a callback and reads the context through
                // a function. Cancellation ends it with OperationCanceledException, which is
                // swallowed here because the reload that cancelled it has already started the next
                // attempt.
                await this.authorizeRedirectListener.ListenAsync(OpenExternalBrowserForSignIn, () => authorizeContext, cancellationToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                if (acquired)
                {
                    semaphore.Release();
                }
            }
        }

        /// <summary>
        /// Appends two labels without clearing anything. CreateErrorContent clears the layout
        /// before calling this; the other callers add to what is already there.
        /// </summary>
        private void CreateTitleAndDescription(string title, string description)
        {
            this.instructionsLayout.Items.Add(new Label
            {
                Text = title,
                Style = "SignInInstructionsTitleLabelStyle",
            });

            this.instructionsLayout.Items.Add(new Label
            {
                Text = description,
                Style = "SignInInstructionsDescriptionLabelStyle",
            });
        }

        private void CreateGoToWebSignInContent()
        {
            this.isFirstLoad = false;
            this.CreateTitleAndDescription("Please sign in", "To use Studio Pro you are required to sign in with your Zenranix Account");
            // This reload runs with isFirstLoad false, so InitializeSignInAsync skips the intro
            // and starts the listener, unless the refreshed context points at the offline or error
            // URL.
            var command = new Command((s, _) => this.CancelAndReloadAsync());
            AddButtonToLayout(this.instructionsLayout, "SignInFlowButtonStyle", "Go to web sign in", command);
        }

        private void CreateErrorContent(SignInErrorState signInErrorState)
        {
            // Records that a screen was shown, so later reloads do not return to the intro.
            this.isFirstLoad = false;
            this.instructionsLayout.Items.Clear();
            var (title, description) = this.signInErrorsMessagesDictionary[signInErrorState];
            this.CreateTitleAndDescription(title, description);

            var buttonsLayout = new StackLayout
            {
                Style = "SignInButtonsLayoutStyle",
            };

            StackLayout additionalInfoContent = null;
            switch (signInErrorState)
            {
                case SignInErrorState.Offline:
                    // Showing the offline screen clears the first-time-user flag in settings.
                    ClearFirstTimeUserFlag();
                    AddButtonToLayout(buttonsLayout, "SignInWorkOfflineButtonStyle", "Work Offline", this.CreateErrorCommand(SignInErrorOperation.WorkOffline));
                    AddButtonToLayout(buttonsLayout, "SignInFlowHalfWidthButtonStyle", "Try Again", this.CreateErrorCommand(SignInErrorOperation.Reload));
                    additionalInfoContent = CreateProxySettingsChangeContent();
                    break;
                case SignInErrorState.Error:
                case SignInErrorState.AddressAlreadyInUse:
                    AddButtonToLayout(buttonsLayout, "SignInFlowButtonStyle", "Try Again", this.CreateErrorCommand(SignInErrorOperation.Reload));

                    // Only the generic error gets the 'Error Message' link; AddressAlreadyInUse
                    // gets just the retry button.
                    if (signInErrorState == SignInErrorState.Error)
                    {
                        additionalInfoContent = CreateShowErrorMessageContent();
                    }

                    break;

            }
            this.instructionsLayout.Items.Add(buttonsLayout);
            if (additionalInfoContent != null)
            {
                this.instructionsLayout.Items.Add(additionalInfoContent);
            }
            HandleProxyAuthenticationFailedIfRequired();
        }

        private StackLayout CreateProxySettingsChangeContent()
        {
            return CreateAdditionalInfoContent(
                new StackLayoutItem(new Label
                {
                    Text = "Still not working? Try changing your ",
                    Style = "AdditionalInfoLabelStyle",
                }), new StackLayoutItem(new LinkButton
                {
                    Text = "Proxy Settings",
                    Command = this.CreateErrorCommand(SignInErrorOperation.OpenProxySettings),
                    Style = "AdditionalInfoLinkStyle",
                }));
        }

        private StackLayout CreateShowErrorMessageContent()
        {
            return CreateAdditionalInfoContent(
                new StackLayoutItem(new Label
                {
                    Text = "Check the ",
                    Style = "AdditionalInfoLabelStyle",
                }), new StackLayoutItem(new LinkButton
                {
                    Text = "Error Message",
                    Command = this.CreateErrorCommand(SignInErrorOperation.ShowError),
                    Style = "AdditionalInfoLinkStyle",
                }), new StackLayoutItem(new Label
                {
                    Text = " for more information.",
                    Style = "AdditionalInfoLabelStyle",
                }));
        }

        private StackLayout CreateAdditionalInfoContent(params StackLayoutItem[] layoutItems)
        {
            return new StackLayout(layoutItems)
            {
                Style = "AdditionalInfoLayoutStyle",
            };
        }

        /// <summary>
        /// Each command gets exactly one handler. An operation outside the four handled values
        /// throws InvalidOperationException when the command is created, not when it is clicked.
        /// </summary>
        private ICommand CreateErrorCommand(SignInErrorOperation currentSignInErrorOperation)
        {

            var command = new Command();
            switch (currentSignInErrorOperation)
            {
                case SignInErrorOperation.Reload:
                    command.Executed += (sender, e) => this.CancelAndReloadAsync();
                    break;
                case SignInErrorOperation.ShowError:
                    command.Executed += (sender, e) => ShowError();
                    break;
                case SignInErrorOperation.OpenProxySettings:
                    command.Executed += (sender, e) =>
                    {
                        var dialog = this.proxySettingsDialogFactory.CreateDialog();
                        // Reloads only if the proxy dialog returns true. The flag lets the next
                        // error screen report that the new credentials still face proxy
                        // authentication.
                        if (DialogUtils.ShowDialog(dialog))
                        {
                            isAfterEnteringProxyCredentials = true;
                            this.CancelAndReloadAsync();
                        }
                    };
                    break;
                case SignInErrorOperation.WorkOffline:
                    // Work Offline ends sign-in through the Close event, the same event that
                    // Escape raises.
                    command.Executed += (sender, e) => Close?.Invoke();
                    break;
                default:
                    throw new InvalidOperationException("Invalid SignInErrorOperation specified.");
            }

            return command;
        }

        private static void AddButtonToLayout(StackLayout layout, string buttonStyle, string buttonText, ICommand buttonCommand)
        {
            layout.Items.Add(new Button
            {
                Text = buttonText,
                Style = buttonStyle,
                Command = buttonCommand,
            });
        }

        private void OpenExternalBrowserForSignIn()
        {
            LoggerUtil.Debug(logger, "Opening the external browser for SSO.");
            // Given to the listener as a callback; the listener decides when it is called.
            this.processRunner.OpenUrl(this.authorizeContext.Url);
        }

        private void OnAuthorizeCallBackFailed(string errorMessage, string errorDetails)
        {
            // Stores the failure for ShowError, then posts the switch to the Error screen to the
            // UI thread.
            this.authorizeCallBackError = new Tuple<string, string>(errorMessage, errorDetails);
            Application.Instance.AsyncInvoke(() => CreateErrorContent(SignInErrorState.Error));
        }

        private void ShowError()
        {
            // If ShowErrorDialog returns true for the retrieve-context result, the callback error
            // is not shown. Otherwise the stored callback failure, if there is one, goes to the
            // error dialog. With neither, nothing appears.
            if (ResultUtil.ShowErrorDialog(this.authorizeContext.ResultFromRetrieveContext))
            {
                return;
            }

            if (this.authorizeCallBackError != null)
            {
                var (errorMessage, errorDetails) = this.authorizeCallBackError;
                this.dialogs.Error(errorMessage, errorDetails);
            }
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Keys.Escape)
            {
                return;
            }
            Close?.Invoke();
            e.Handled = true;
        }

        private void ClearFirstTimeUserFlag()
        {
            this.modelerSettingsManager.Settings.IsFirstTimeUser = false;
        }

        private void HandleProxyAuthenticationFailedIfRequired()
        {
            // The notice appears only if the refreshed retrieve context still requires proxy
            // authentication after proxy settings were saved. The flag is reset when the notice is
            // shown, so the next error screen does not repeat it.
            if (this.authorizeContext.RetrieveContext != null &&
                this.authorizeContext.RetrieveContext.IsProxyAuthenticationRequired &&
                isAfterEnteringProxyCredentials)
            {
                this.isAfterEnteringProxyCredentials = false;
                this.dialogs.Info("Proxy authentication failed. Please check your user name and password and try again.");
            }
        }

        private async void CancelAndReloadAsync()
        {
            // Cancels the previous token first, so a pending semaphore wait or a running listener
            // stops. It then swaps in a fresh source, whose token the new attempt uses. Being
            // async void, this method is not awaited by the command handlers.
            this.cancellationTokenSource.Cancel();
            this.ResetCancellationToken();
            var cancellationToken = this.cancellationTokenSource.Token;
            await ReloadAsync(cancellationToken);
        }

        private async Task ReloadAsync(CancellationToken cancellationToken)
        {
            // Clears the stored callback failure, so ShowError reflects only this attempt.
            this.authorizeCallBackError = null;
            this.contextCreator.Clear();
            var authorizeContext = this.authorizeContext;
            // ConfigureAwait(false) lets the rest of the method run off the UI thread. This is why
            // InitializeSignInAsync posts its UI changes with AsyncInvoke.
            var retrieveContext = await this.contextCreator.CreateRetrieveContextAsync().ConfigureAwait(false);
            // Only RetrieveContext is replaced, on the existing authorize context object. The
            // listener reads that same object through its delegate.
            authorizeContext.RetrieveContext = retrieveContext;
            await InitializeSignInAsync(cancellationToken);
        }

        private void ResetCancellationToken()
        {
            // The old source has already been cancelled by CancelAndReloadAsync when it is
            // disposed here.
            this.cancellationTokenSource.Dispose();
            this.cancellationTokenSource = new CancellationTokenSource();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Cancelling stops any wait or listener still using the current token.
                // Unsubscribing stops the handler from calling into this disposed control.
                this.cancellationTokenSource.Cancel();
                this.cancellationTokenSource.Dispose();
                this.authorizeCallBackHandler.AuthorizeCallBackFailed -= this.OnAuthorizeCallBackFailed;
            }
            base.Dispose(disposing);
        }
    }
}
