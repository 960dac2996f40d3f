/*
 * Builds the contexts for token retrieval and refresh, each with the fixed client id, the OpenID
 * configuration and a user agent. The configuration comes from the discovery document at the MxId3
 * setting and is cached in IdConfig after the first OK response. Later contexts skip the request
 * until Clear resets the cache. The response status sets the context's condition: no status marks
 * it offline, 407 marks proxy authentication, and other failures set ErrorMessage. Only an OK
 * response runs the initializer, and retrieve contexts also get a PKCE pair, a random state and an
 * authorize request.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Rest;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using RestSharp;

namespace Zenranix.Modeler.UserManagement {
	[Service]
	internal class ContextCreator : IContextCreator {
		private const string CLIENT_ID = "studio-pro-v8-ext1";

		private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

		private readonly IRestClientFactory restClientFactory;
		private readonly IPkceGenerator pkceGenerator;
		private readonly IAuthorizeRequestCreator authorizeRequestCreator;
		private readonly IConfigurationProvider configurationProvider;
		private readonly IMachineNameProvider machineNameProvider;
		private readonly IModelerVersionProvider modelerVersionProvider;

		/// <summary>
		/// Null until an OK configuration response arrives; failed responses leave it unchanged,
		/// and only Clear resets it.
		/// </summary>
		private OpenIdConfig IdConfig { get; set; }

		public ContextCreator(IRestClientFactory restClientFactory, IPkceGenerator pkceGenerator, IAuthorizeRequestCreator authorizeRequestCreator, IConfigurationProvider configurationProvider, IMachineNameProvider machineNameProvider, IModelerVersionProvider modelerVersionProvider) {
			this.restClientFactory = restClientFactory;
			this.pkceGenerator = pkceGenerator;
			this.authorizeRequestCreator = authorizeRequestCreator;
			this.configurationProvider = configurationProvider;
			this.machineNameProvider = machineNameProvider;
			this.modelerVersionProvider = modelerVersionProvider;
		}

		public async Task<AuthorizeContext> CreateAuthorizeContextAsync() {
			return new AuthorizeContext {
				RetrieveContext = await CreateRetrieveContextAsync().ConfigureAwait(false)
			};
		}

		public Task<SsoRetrieveContext> CreateRetrieveContextAsync() {
			return CreateContextAsync<SsoRetrieveContext>(InitializeRetrieveContext);
		}

		public SsoRefreshContext CreateRefreshContext() {
			return CreateContext<SsoRefreshContext>(InitializeRefreshContext);
		}

		public Task<SsoRefreshContext> CreateRefreshContextAsync() {
			return CreateContextAsync<SsoRefreshContext>(InitializeRefreshContext);
		}

		public void Clear() {
			IdConfig = null;
		}

		/// <summary>
		/// Synchronous twin of CreateContextAsync: both set the client id, use the cached
		/// configuration when present, and otherwise request it and process the response.
		/// </summary>
		private TContext CreateContext<TContext>(Func<TContext, OpenIdConfig, TContext> successInitializerFunc) where TContext : ISsoContext, new() {
			var context = new TContext {
				ClientId = CLIENT_ID
			};

			// With a cached configuration no request is made, so the offline and proxy flags stay
			// false on this path.
			if (IdConfig != null) {
				return successInitializerFunc(context, IdConfig);
			}

			var response = RequestOpenIdConfig();
			return ProcessOpenIdConfigResponse(response, context, successInitializerFunc);
		}

		private async Task<TContext> CreateContextAsync<TContext>(Func<TContext, OpenIdConfig, TContext> successInitializerFunc) where TContext : ISsoContext, new() {
			var context = new TContext {
				ClientId = CLIENT_ID
			};

			if (IdConfig != null) {
				return successInitializerFunc(context, IdConfig);
			}

			var response = await RequestOpenIdConfigAsync().ConfigureAwait(false);
			return ProcessOpenIdConfigResponse(response, context, successInitializerFunc);
		}

		private TContext ProcessOpenIdConfigResponse<TContext>(IRestResponse<OpenIdConfig> response, TContext context, Func<TContext, OpenIdConfig, TContext> successInitializerFunc) where TContext : ISsoContext, new() {
			var statusCodeOfResponse = response.StatusCode;
			switch (statusCodeOfResponse) {
				// Status 0 means no HTTP response arrived, for instance an unreachable host;
				// AuthorizeContext then shows the offline page.
				case 0:
					LoggerUtil.Warn(logger, "Getting openid configuration failed. Status code: 0. Going offline.");
					context.IsOffline = true;
					break;
				// A 407 also leads AuthorizeContext to the offline page, because the proxy flag
				// counts like the offline flag.
				case HttpStatusCode.ProxyAuthenticationRequired:
					LoggerUtil.Warn(logger, "Getting openid configuration failed. Proxy authentication is required.");
					context.IsProxyAuthenticationRequired = true;
					break;
				// Listed before the plain OK case, so an OK status with an unsuccessful response
				// is caught first and IdConfig stays unset.
				case HttpStatusCode.OK when !response.IsSuccessful:
				{
					var errorMessage = "Getting openid configuration failed. " + response.ErrorMessage;
					LoggerUtil.Error(logger, errorMessage);
					context.ErrorMessage = errorMessage;
					break;
				}
				case HttpStatusCode.OK:
					LoggerUtil.Info(logger, "Getting openid configuration succeeded.");
					// Cached before the initializer runs, so an exception inside initialization
					// does not undo the cache.
					IdConfig = response.Data;
					context = successInitializerFunc(context, IdConfig);
					break;
				// Any other status, e.g. 404 or 500, records both the status and the error text in
				// ErrorMessage.
				default:
				{
					var errorMessage = $"Getting openid configuration failed. Status code: {statusCodeOfResponse}. Error message: {response.GetErrorMessage()}";
					LoggerUtil.Error(logger, errorMessage);
					context.ErrorMessage = errorMessage;
					break;
				}
			}
			return context;
		}

		/// <summary>
		/// The challenge goes into the authorize request while the verifier stays on the context;
		/// the state is a new GUID that AuthorizeCallBackHandler compares with the callback's
		/// state.
		/// </summary>
		private SsoRetrieveContext InitializeRetrieveContext(SsoRetrieveContext context, OpenIdConfig openIdConfig) {
			try {
				var codeVerifier = pkceGenerator.CodeVerifier;
				var pkce = pkceGenerator.GetCodeChallenge(codeVerifier);
				var state = Guid.NewGuid().ToString();

				context.OpenIdConfig = openIdConfig;
				context.AuthorizeRequest = authorizeRequestCreator.Create(context.ClientId, pkce, state, openIdConfig);
				context.CodeVerifier = codeVerifier;
				context.State = state;
				context.UserAgent = UserAgent;

				return context;
			}
			catch (Exception ex) {
				LoggerUtil.ErrorException(logger, "Getting the AuthorizeRequest failed.", ex);
				context.ErrorMessage = "Getting the AuthorizeRequest failed.";
				context.Exception = ex;
				return context;
			}
		}

		/// <summary>
		/// Refresh contexts get only the configuration and user agent; no PKCE values or state are
		/// set.
		/// </summary>
		private SsoRefreshContext InitializeRefreshContext(SsoRefreshContext refreshContext, OpenIdConfig openIdConfig) {
			refreshContext.OpenIdConfig = openIdConfig;
			refreshContext.UserAgent = UserAgent;
			return refreshContext;
		}

		private IRestResponse<OpenIdConfig> RequestOpenIdConfig() {
			var (restClient, openIdConfigRequest) = PrepareOpenIdConfigRequest();
			return restClient.Execute<OpenIdConfig>(openIdConfigRequest);
		}

		private Task<IRestResponse<OpenIdConfig>> RequestOpenIdConfigAsync() {
			var (restClient, openIdConfigRequest) = PrepareOpenIdConfigRequest();
			return restClient.ExecuteAsync<OpenIdConfig>(openIdConfigRequest);
		}

		/// <summary>
		/// The client's base URL comes from the MxId3 setting; the request path is the OpenID
		/// Connect discovery path relative to it.
		/// </summary>
		private (Zenranix.Modeler.Rest.IRestClient, RestRequest) PrepareOpenIdConfigRequest() {
			var restClient = restClientFactory.Create(configurationProvider.GetSetting("MxId3"), UserAgent);

			var openIdConfigRequest = new RestRequest(".well-known/openid-configuration", Method.GET);

			return (restClient, openIdConfigRequest);
		}

		/// <summary>
		/// Rebuilt on every read. Version "1.2 beta" on machine "PC1" gives
		/// "DesktopModeler/1.2-beta (PC1)". An empty name, or an InvalidOperationException from the
		/// provider, drops the parenthesised part.
		/// </summary>
		private string UserAgent {
			get {
				string machineName = null;
				try {
					machineName = machineNameProvider.GetMachineName();
				}
				catch (InvalidOperationException) {
				}

				var versionString = modelerVersionProvider.GetVersionText().Replace(' ', '-');

				var machineString = string.IsNullOrEmpty(machineName) ? "" : " (" + machineName + ")";
				return $"DesktopModeler/{versionString}{machineString}";
			}
		}
	}
}
