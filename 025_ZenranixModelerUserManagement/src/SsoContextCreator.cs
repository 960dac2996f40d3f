/*
 * Builds SSO contexts for interactive sign-in (retrieve) and token refresh. Each context starts
 * with the fixed client id. The OpenID configuration is fetched from the well-known path of the
 * configured base URL and cached after the first successful response, so later calls make no
 * request. A status of 0 marks the context offline, proxy authentication required sets a flag,
 * other failures set an error message, and success runs a kind-specific initializer. Retrieve
 * contexts also get a matching verifier and challenge, a new random state and an authorize
 * request; both kinds get a user agent.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Rest;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using RestSharp;
using IRestClient = Zenranix.Modeler.Rest.IRestClient;

namespace Zenranix.Modeler.UserManagement
{
    [Service]
    internal class SsoContextCreator : ISsoContextCreator
    {
        /// <summary>
        /// Client id copied into every context this creator makes.
        /// </summary>
        private const string CLIENT_ID = "studio-pro-v9";

        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        private readonly IRestClientFactory restClientFactory;
        private readonly IPkceGenerator pkceGenerator;
        private readonly IAuthorizeRequestCreator authorizeRequestCreator;
        private readonly IConfigurationProvider configurationProvider;
        private readonly IMachineNameProvider machineNameProvider;
        private readonly IModelerVersionProvider modelerVersionProvider;

        /// <summary>
        /// Set only after an OK, successful response; after a failure it stays null, so the next
        /// call requests the configuration again.
        /// </summary>
        private OpenIdConfig IdConfig { get; set; }

        public SsoContextCreator(
            IRestClientFactory restClientFactory,
            IPkceGenerator pkceGenerator,
            IAuthorizeRequestCreator authorizeRequestCreator,
            IConfigurationProvider configurationProvider,
            IMachineNameProvider machineNameProvider,
            IModelerVersionProvider modelerVersionProvider)
        {
            this.restClientFactory = restClientFactory;
            this.pkceGenerator = pkceGenerator;
            this.authorizeRequestCreator = authorizeRequestCreator;
            this.configurationProvider = configurationProvider;
            this.machineNameProvider = machineNameProvider;
            this.modelerVersionProvider = modelerVersionProvider;
        }

        public SsoRetrieveContext CreateRetrieveContext()
        {
            return CreateContext<SsoRetrieveContext>(InitializeSsoRetrieveContext);
        }

        public Task<SsoRetrieveContext> CreateRetrieveContextAsync()
        {
            return CreateContextAsync<SsoRetrieveContext>(InitializeSsoRetrieveContext);
        }

        public SsoRefreshContext CreateRefreshContext()
        {
            return CreateContext<SsoRefreshContext>(InitializeSsoRefreshContext);
        }

        public Task<SsoRefreshContext> CreateRefreshContextAsync()
        {
            return CreateContextAsync<SsoRefreshContext>(InitializeSsoRefreshContext);
        }

        /// <summary>
        /// The new() constraint lets one method build either context kind; ClientId is set before
        /// the cache check, so both paths carry it.
        /// </summary>
        private TContext CreateContext<TContext>(Func<TContext, OpenIdConfig, TContext> successInitializerFunc) where TContext : ISsoContext, new()
        {
            var context = new TContext
            {
                ClientId = CLIENT_ID
            };

            // With a cached configuration only the initializer runs, so each retrieve context
            // still gets its own verifier and state.
            if (IdConfig is {})
            {
               return successInitializerFunc(context, IdConfig);
            }

            var response = RequestOpenIdConfig();
            return ProcessOpedIdConfigResponse(response, context, successInitializerFunc);
        }

        private async Task<TContext> CreateContextAsync<TContext>(Func<TContext, OpenIdConfig, TContext> successInitializerFunc) where TContext : ISsoContext, new()
        {
            var context = new TContext {
                ClientId = CLIENT_ID
            };

            if (IdConfig is {})
            {
               return successInitializerFunc(context, IdConfig);
            }

            // ConfigureAwait(false) means the response processing and caching may run off the
            // calling thread.
            var response = await RequestOpenIdConfigAsync().ConfigureAwait(false);
            return ProcessOpedIdConfigResponse(response, context, successInitializerFunc);
        }

        /// <summary>
        /// Maps the response onto the context instead of throwing. The offline and proxy branches
        /// leave ErrorMessage null and the configuration uncached.
        /// </summary>
        private TContext ProcessOpedIdConfigResponse<TContext>(IRestResponse<OpenIdConfig> response, TContext context, Func<TContext, OpenIdConfig, TContext> successInitializerFunc) where TContext : ISsoContext, new()
        {
            var statusCode = response.StatusCode;
            switch (statusCode)
            {
                // RestSharp reports status 0 when no HTTP response was received.
                case 0:
                    logger.Log(LogLevel.Debug, "CreateContext. StatusCode = 0. going offline.");
                    context.IsOffline = true;
                    break;
                case HttpStatusCode.ProxyAuthenticationRequired:
                    logger.Log(LogLevel.Debug, "CreateContext. ProxyAuthenticationRequired.");
                    context.IsProxyAuthenticationRequired = true;
                    break;
                case HttpStatusCode.OK:
                    // A 200 response that RestSharp still flags as unsuccessful is reported as an
                    // error and is not cached.
                    if (!response.IsSuccessful)
                    {
                        var error = "CreateContext not successful. " + response.ErrorMessage;
                        logger.Log(LogLevel.Error, error);
                        context.ErrorMessage = error;
                    }
                    else
                    {
                        logger.Log(LogLevel.Debug, "CreateContext OpenIdConfig response successful.");
                        // The configuration is cached before initializing, and the context is
                        // replaced by whatever the initializer returns.
                        IdConfig = response.Data;
                        context = successInitializerFunc(context, IdConfig);
                    }
                    break;
                default:
                {
                    // The status prints as its enum name, e.g. 503 appears as "Status code
                    // ServiceUnavailable".
                    var error = $"Getting openid configuration failed. Status code {statusCode}. Error message: {response.GetErrorMessage()}";
                    LoggerUtil.Error(logger, error);
                    context.ErrorMessage = error;
                    break;
                }
            }

            return context;
        }

        /// <summary>
        /// The verifier is read once and that same value goes to the challenge, so the pair match.
        /// Any exception is stored in the context, not thrown; if the authorize request fails,
        /// OpenIdConfig is already set but CodeVerifier and State stay unset.
        /// </summary>
        private SsoRetrieveContext InitializeSsoRetrieveContext(SsoRetrieveContext context, OpenIdConfig openIdConfig)
        {
            try
            {
                var codeVerifier = pkceGenerator.CodeVerifier;
                var codeChallenge = pkceGenerator.GetCodeChallenge(codeVerifier);
                // New random state per context.
                var state = Guid.NewGuid().ToString();

                context.OpenIdConfig = openIdConfig;
                context.AuthorizeRequest = authorizeRequestCreator.Create(context.ClientId, codeChallenge, state, openIdConfig);
                context.CodeVerifier = codeVerifier;
                context.State = state;
                context.UserAgent = UserAgent;

                return context;
            }
            catch (Exception e)
            {
                LoggerUtil.ErrorException(logger, "Getting the AuthorizeRequest failed.", e);
                context.ErrorMessage = "Getting the AuthorizeRequest failed.";
                context.Exception = e;
                return context;
            }
        }

        /// <summary>
        /// Refresh needs only the configuration and user agent; it cannot fail here.
        /// </summary>
        private SsoRefreshContext InitializeSsoRefreshContext(SsoRefreshContext context, OpenIdConfig openIdConfig)
        {
            context.OpenIdConfig = openIdConfig;
            context.UserAgent = UserAgent;

            return context;
        }

        private IRestResponse<OpenIdConfig> RequestOpenIdConfig()
        {
            var (client, request) = PrepareOpenIdConfigRequest();

            return client.Execute<OpenIdConfig>(request);
        }

        private Task<IRestResponse<OpenIdConfig>> RequestOpenIdConfigAsync()
        {
            var (client, request) = PrepareOpenIdConfigRequest();

            return client.ExecuteAsync<OpenIdConfig>(request);
        }

        private (IRestClient client, RestRequest request) PrepareOpenIdConfigRequest()
        {
            // The base URL comes from the "MxId3" setting; the request path is relative to it, and
            // the same user agent goes on the client.
            var client = restClientFactory.Create(configurationProvider.GetSetting("MxId3"), UserAgent);
            var request = new RestRequest(".well-known/openid-configuration");

            return (client, request);
        }

        /// <summary>
        /// Recomputed on each read. Spaces in the version text become hyphens, and the machine name
        /// is appended in parentheses when present: "X Y" on "PC1" gives "DesktopModeler/X-Y
        /// (PC1)", and with no name just "DesktopModeler/X-Y".
        /// </summary>
        private string UserAgent
        {
            get
            {
                string machineName = null;
                try
                {
                    // An InvalidOperationException here is swallowed, which leaves the name null
                    // and drops the details.
                    machineName = machineNameProvider.GetMachineName();
                }
                catch(InvalidOperationException) {}

                var clientVersion = modelerVersionProvider.GetVersionText().Replace(' ', '-');
                var details = string.IsNullOrEmpty(machineName) ? "" : $" ({machineName})";

                return $"DesktopModeler/{clientVersion}{details}";
            }
        }
    }
}
