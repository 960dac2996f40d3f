using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Tests
{
    /// <summary>
    /// Signing in through the sign-in server's stand-in (stubs/SignInServer, the setting MxId3) and the IDE's own
    /// callback (025); the tests that need a signed-in user sign in so (<see cref="SignIn"/>).
    /// </summary>
    public class SignInTests
    {
        // The account menu's Sign in opens the sign-in window on the stand-in's authorize page; its form, sent
        // with a user name, brings the browser back with a code, and the IDE's callback gets the tokens: the account menu names
        // the user in its header and tooltip. On the next start (a second container on the settings the first saved, as its
        // exit saves them) Sign in signs the user in with the stored refresh token, which the stand-in answers, without a
        // window. Signing out clears it: Sign in opens the window again, and a browser that comes back with the code already
        // used is refused (the refusal shown, OK pressed, the window sent on to the failure page); nobody is signed in.
        [Fact]
        public void AUserSignsInThroughTheFormIsNamedByTheAccountMenuIsSignedInOnTheNextStartAndAUsedCodeIsRefused()
        {
            using var server = new SignInServer.SignInServer($"http://localhost:{TestApps.FreeLocalPort()}/");
            var failure = DeploymentTests.RunWithAppSettings(SignInAndOut, ("MxId3", server.Address));
            Assert.True(failure == null, failure);
        }

        private static void SignInAndOut()
        {
            IContainer first = null, next = null;
            try
            {
                first = TestApps.CreateContainer();
                var changed = new List<string>();
                ((System.ComponentModel.INotifyPropertyChanged)first.Resolve<ISignInMenuViewModel>()).PropertyChanged += (_, e) => changed.Add(e.PropertyName);
                var callback = SignIn(first, "ada@example.com");
                Assert.Equal("ada@example.com", first.Resolve<ISignInMenuViewModel>().SignInMenuHeader);
                Assert.Contains(nameof(ISignInMenuViewModel.SignInMenuTooltip), changed);
                first.Resolve<IModelerSettingsManager>().SaveSettings();

                next = TestApps.CreateContainer();
                var menu = next.Resolve<ISignInMenuViewModel>();
                var signInManager = next.Resolve<ISignInManager>();
                menu.SignInCommand.Execute(null);
                Assert.True(signInManager.IsUserSignedIn);
                Assert.Null(OpenWindow(next));
                Assert.Equal("ada@example.com", signInManager.RetrieveUserName().Value);

                menu.SignOutCommand.Execute(null);
                Assert.False(signInManager.IsUserSignedIn);
                Assert.Equal("", menu.SignInMenuHeader);
                menu.SignInCommand.Execute(null);
                var handler = RedirectHandler(next, out _, out var context);
                var used = Regex.Replace(callback, "state=[^&]*", "state=" + Uri.EscapeDataString(context.State));
                using (StartTests.ClickWhenShown(form => form.Name == "DialogUtil", "OK"))
                    Assert.EndsWith("SsoRedirectFailure.html", handler.Handle(used));
                Assert.Contains("invalid_grant", context.ErrorMessage);
                Assert.False(signInManager.IsUserSignedIn);
            }
            catch (Exception e)
            {
                AppDomain.CurrentDomain.SetData("failure", e.ToString());
            }
            finally
            {
                foreach (var container in new[] { first, next }.Where(c => c != null))
                    DeploymentTests.SignOutAndSaveSettings(container);
            }
        }

        // The external-browser sign-in's callback (025 AuthorizeRedirectListener on the IDE's loopback port): a browser that comes
        // back to it from a refused sign-in is answered with the IDE's page saying so (HTTP 200).
        [Fact]
        public void TheSignInCallbackAnswersABrowserComingBackFromARefusedSignInWithThePageSayingSo()
        {
            var container = TestApps.CreateContainer();
            var listener = container.Resolve(typeof(Program).Assembly.GetType("Zenranix.Modeler.UserManagement.IAuthorizeRedirectListener"));
            var contextType = typeof(Program).Assembly.GetType("Zenranix.Modeler.UserManagement.AuthorizeContext");
            var getContext = System.Linq.Expressions.Expression.Lambda(typeof(Func<>).MakeGenericType(contextType),
                System.Linq.Expressions.Expression.Constant(Activator.CreateInstance(contextType))).Compile();
            using var cancel = new System.Threading.CancellationTokenSource();
            using var browser = new HttpClient();
            System.Threading.Tasks.Task<HttpResponseMessage> answer = null;
            Action openBrowser = () => answer = browser.GetAsync("http://localhost:8100/auth/callback?error=access_denied");
            var listening = (System.Threading.Tasks.Task)listener.GetType().GetMethod("ListenAsync").Invoke(listener, new object[] { openBrowser, getContext, cancel.Token });

            using var page = answer.GetAwaiter().GetResult();
            cancel.Cancel();
            listening.GetAwaiter().GetResult();
            Assert.Equal(HttpStatusCode.OK, page.StatusCode);
            Assert.Contains("Sign-in failed", page.Content.ReadAsStringAsync().GetAwaiter().GetResult());
        }

        // A refresh that reaches no server (the sign-in server's connection is refused) is an outage, not a
        // refusal: on the next start, signed in with the stored refresh token, the user stays signed in when the access
        // token runs out while the server is gone, and keeps the stored tokens for a later try.
        [Fact]
        public void AUserStaysSignedInWhenARefreshCannotReachTheSignInServer()
        {
            var failure = DeploymentTests.RunWithAppSettings(RefreshWhileTheServerIsGone, ("MxId3", $"http://localhost:{TestApps.FreeLocalPort()}/"));
            Assert.True(failure == null, failure);
        }

        private static void RefreshWhileTheServerIsGone()
        {
            IContainer first = null, next = null;
            try
            {
                using (new SignInServer.SignInServer(System.Configuration.ConfigurationManager.AppSettings["MxId3"]))
                {
                    first = TestApps.CreateContainer();
                    SignIn(first, "ada@example.com");
                    first.Resolve<IModelerSettingsManager>().SaveSettings();
                    next = TestApps.CreateContainer();
                    next.Resolve<ISignInMenuViewModel>().SignInCommand.Execute(null);
                }
                var tokens = next.Resolve<ITokenStore>();
                tokens.StoreCredentials(tokens.AccessToken, tokens.RefreshToken, tokens.IdToken, 0);
                var signInManager = next.Resolve<ISignInManager>();
                Assert.False(signInManager.RetrieveAccessTokenSilently().HasValue);
                Assert.Equal("ada@example.com", signInManager.RetrieveUserName().Value);
                Assert.NotEqual(0, tokens.RefreshToken?.Length ?? 0);
            }
            catch (Exception e)
            {
                AppDomain.CurrentDomain.SetData("failure", e.ToString());
            }
            finally
            {
                foreach (var container in new[] { first, next }.Where(c => c != null))
                    DeploymentTests.SignOutAndSaveSettings(container);
            }
        }

        // Signs the user in as a user does, at the sign-in server the setting MxId3 names: the account menu's Sign in opens the
        // sign-in window on the server's authorize page, whose form is sent with the user name as a browser sends it; the
        // address the server sends the browser on to (ssoredirect://oauth/callback with a code and the state) is handed to the
        // window's redirect handler, as its web view hands it, and the IDE's callback gets and stores the tokens. Gives that address.
        internal static string SignIn(IContainer container, string userName)
        {
            container.Resolve<ISignInMenuViewModel>().SignInCommand.Execute(null);
            var handler = RedirectHandler(container, out var authorizeUrl, out var context);
            string callback;
            using (var browser = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
            {
                var page = browser.GetStringAsync(authorizeUrl).GetAwaiter().GetResult();
                var fields = Regex.Matches(page, "<input type=\"hidden\" name=\"([^\"]*)\" value=\"([^\"]*)\"").Cast<Match>()
                    .ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
                fields["username"] = userName;
                var action = new Uri(new Uri(authorizeUrl), Regex.Match(page, "<form [^>]*action=\"([^\"]*)\"").Groups[1].Value);
                using var sent = browser.PostAsync(action, new FormUrlEncodedContent(fields)).GetAwaiter().GetResult();
                Assert.Equal(HttpStatusCode.Redirect, sent.StatusCode);
                callback = sent.Headers.Location.OriginalString;
            }
            handler.Handle(callback);
            Assert.True(container.Resolve<ISignInManager>().IsUserSignedIn, context.ErrorMessage);
            return callback;
        }

        // The user that the bearer token of an Authorization header names (the preferred_username of its claims).
        internal static string BearerUser(string authorization) =>
            (string)JObject.Parse(Jose.JWT.Payload(authorization.Substring(authorization.LastIndexOf(' ') + 1)))["preferred_username"];

        private const BindingFlags Instance = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        // The sign-in window the sign-in UI opened last (025's embedded SignInDialog), if any.
        private static object OpenWindow(IContainer container)
        {
            var signInUI = container.Resolve<UserManagement.Views.ISignInUI>();
            return signInUI.GetType().GetField("signInWindow", Instance).GetValue(signInUI);
        }

        // The open sign-in window's redirect handler, the address of its authorize page and its sign-in context.
        private static AuthorizeRedirectHandler RedirectHandler(IContainer container, out string authorizeUrl, out SsoRetrieveContext context)
        {
            var window = OpenWindow(container);
            Assert.Equal("SignInDialog", window?.GetType().Name);
            var handler = (AuthorizeRedirectHandler)window.GetType().GetField("authorizeRedirectHandler", Instance).GetValue(window);
            var authorizeContext = handler.GetType().GetProperty("AuthorizeContext", Instance).GetValue(handler);
            authorizeUrl = (string)authorizeContext.GetType().GetProperty("Url").GetValue(authorizeContext);
            context = (SsoRetrieveContext)authorizeContext.GetType().GetProperty("RetrieveContext").GetValue(authorizeContext);
            return handler;
        }
    }
}
