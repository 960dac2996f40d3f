/*
 * Sends a microflow graph to a remote prediction service over HTTP and turns the reply into
 * suggestion items for each requested flow. The proxy fetches an access token on every call and
 * creates the service through the factory on first use. The service serializes the request with
 * camel-case names and a resolver that can omit an item's properties field. It posts the request
 * through a retry-then-fallback policy and maps the returned recommendations back to the caller's
 * suggestion points. The health check uses the same policy with a GET.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Common;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Polly;
using Polly.Wrap;
using System.Reflection;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService
{
    public class JsonSerializeMxObjectItemPropertiesContractResolver : CamelCasePropertyNamesContractResolver
    {
        /// <summary>
        /// Shared instance of the resolver; the service constructor below builds its own.
        /// </summary>
        public static readonly JsonSerializeMxObjectItemPropertiesContractResolver Instance =
            new JsonSerializeMxObjectItemPropertiesContractResolver();

        protected override JsonProperty CreateProperty(
            MemberInfo member, MemberSerialization memberSerialization)
        {
            var jsonProperty = base.CreateProperty(member, memberSerialization);
            // The base camel-case resolver has already renamed the member at this point, so the
            // comparison uses the lower-case name.
            if (jsonProperty.DeclaringType == typeof(MxObjectItem) && jsonProperty.PropertyName == "properties")
            {
                // Evaluated per item at serialization time. It returns true only if the runtime
                // type of item.Value has some public property name that MxObject lacks. A value
                // adding no properties beyond MxObject's therefore has its properties field left
                // out.
                jsonProperty.ShouldSerialize = instance =>
                {
                    var item = (MxObjectItem) instance;
                    var baseProperties = typeof(MxObject).GetProperties().Select(p => p.Name);
                    return item.Value.GetType().GetProperties().Select(p => p.Name)
                        .Any(p => !baseProperties.Contains(p));
                };
            }

            return jsonProperty;
        }
    }

    /// <summary>
    /// Thrown by Predict and HealthCheck when no reply arrives, and by Predict on any status other
    /// than 200.
    /// </summary>
    public class MarsApiCallFailedException : Exception
    {
        public MarsApiCallFailedException(string message) : base(message)
        {
        }
    }

    public class MarsService : IMarsService
    {
        private readonly HttpClient client;
        private readonly IAsyncPolicy<HttpResponseMessage> httpRequestPolicy;
        private readonly JsonSerializerSettings jsonSerializerSettings;
        private readonly ILogger logger;

        /// <summary>
        /// Resolved against BaseAddress using standard Uri rules. If the base URL has no trailing
        /// slash, its last path segment is replaced rather than kept.
        /// </summary>
        private const string PREDICT_PATH = "mars/predict/4";
        private const string HEALTH_CHECK_PATH = "management/health";

        public MarsService(string baseUrl, string userAgent, ILogManager logManager)
        {
            logger = logManager.GetCurrentClassLogger();
            // Null members are dropped when serializing the request and skipped when reading the
            // response.
            jsonSerializerSettings = new JsonSerializerSettings
            {
                ContractResolver = new JsonSerializeMxObjectItemPropertiesContractResolver(),
                NullValueHandling = NullValueHandling.Ignore
            };
            client = BuildHttpClient(baseUrl, userAgent);
            httpRequestPolicy = BuildHttpRequestPolicy();
        }

        public async Task<Dictionary<IMxFlow, IEnumerable<MarsSuggestionItem>>> Predict(string accessToken,
            ISuggestionContext context,
            IEnumerable<IMxObject> objects,
            IEnumerable<IMxFlow> flows, IReadOnlyList<IMxFlow> suggestionPoints,
            CancellationToken cancellationToken)
        {
            // Objects and Flows are lazy projections, so the source sequences are enumerated
            // during serialization below. The context lists are copied now. The whitelist sends
            // the same fixed activity types on every call.
            var request = new PredictRequest
            {
                MicroflowGraph = new MarsMicroflowGraph()
                {
                    Objects = objects.Select(mxObject => new MxObjectItem(mxObject)),
                    Flows = flows,
                },
                Context = new MxContext
                {
                    Parameters = context.Parameters.ToList(),
                    Callers = context.Callers.ToList()
                },
                Whitelist = new List<ActivityType>
                {
                    ActivityType.AggregateListAction,
                    ActivityType.ChangeListAction,
                    ActivityType.ChangeObjectAction,
                    ActivityType.ChangeVariableAction,
                    ActivityType.CloseFormAction,
                    ActivityType.CommitObjectAction,
                    ActivityType.CreateListAction,
                    ActivityType.CreateObjectAction,
                    ActivityType.CreateVariableAction,
                    ActivityType.DeleteObjectAction,
                    ActivityType.ExclusiveSplit,
                    ActivityType.JavaActionCallAction,
                    ActivityType.LogMessageAction,
                    ActivityType.LoopedActivity,
                    ActivityType.MicroflowCallAction,
                    ActivityType.RetrieveAction,
                    ActivityType.RetrieveByAssociationAction,
                    ActivityType.ShowHomePageAction,
                    ActivityType.ShowMessageAction,
                    ActivityType.ShowPageAction,
                    ActivityType.ValidationFeedbackAction,
                    ActivityType.ListOperationAction
                },
                Predict = suggestionPoints.Select(sp => sp.Id)
            };
            var jsonRequest = JsonConvert.SerializeObject(request, jsonSerializerSettings);

            // The hash of address, path and body becomes the Polly operation key for this call.
            var hash = HashUtil.CreateSHA256Hash($"{client.BaseAddress}/{PREDICT_PATH};${jsonRequest}");
            var polyContext = new Context(hash);

            // The lambda ignores ctx and builds a new request message on every attempt, because a
            // sent message cannot be sent again.
            var httpResponse = await httpRequestPolicy.ExecuteAsync(
                async ctx => await PostPredictionRequest(jsonRequest,
                    accessToken, cancellationToken), polyContext
            );

            // Null comes from the fallback after the first attempt and all three retries have
            // thrown HttpRequestException.
            if (httpResponse is null)
                throw new MarsApiCallFailedException("Failed when calling MARS service. No reply.");
            // Only 200 counts as success; any other status, including other 2xx codes, throws
            // here.
            if (httpResponse.StatusCode is var code && code != System.Net.HttpStatusCode.OK)
                throw new MarsApiCallFailedException($"Failed when calling MARS service. Status Code {code}.");
            var response =
                JsonConvert.DeserializeObject<PredictResponse>(await httpResponse.Content.ReadAsStringAsync(),
                    jsonSerializerSettings);

            // Each recommendation's FlowId must match exactly one suggestion point, or Single
            // throws. Two recommendations for the same flow make ToDictionary throw. The values
            // are lazy sequences.
            return response.Recommendations.ToDictionary(x => suggestionPoints.Single(y => y.Id == x.FlowId),
                GetMarsSuggestionItems);
        }

        public async Task<bool> HealthCheck(CancellationToken cancellationToken)
        {
            // The key is the path alone, without the base address.
            var hash = HashUtil.CreateSHA256Hash($"{HEALTH_CHECK_PATH}");
            var polyContext = new Context(hash);
            var httpResponse = await httpRequestPolicy.ExecuteAsync(
                async ctx => await client.GetAsync(HEALTH_CHECK_PATH, cancellationToken), polyContext);
            if (httpResponse is null)
                throw new MarsApiCallFailedException("Failed when calling MARS service. No reply.");
            // Unlike Predict, a non-200 status gives false instead of an exception.
            return httpResponse.StatusCode is var code && code == System.Net.HttpStatusCode.OK;
        }

        /// <summary>
        /// The fallback wraps the retry, so the retry runs innermost: up to four attempts, after
        /// which the last exception reaches the fallback, which returns null. Only
        /// HttpRequestException is handled, so timeouts and other exceptions pass through. Non-200
        /// responses are returned unretried, since no result condition is set.
        /// </summary>
        private IAsyncPolicy<HttpResponseMessage> BuildHttpRequestPolicy()
        {
            /*
             * Build a policy that will retry up to 3 times on HttpRequestException
             * and then fall back to a null response.
             */
            var retryPolicy = Policy<HttpResponseMessage>
                .Handle<HttpRequestException>()
                .RetryAsync(3, (ex, retryCount) =>
                {
                    // retryCount runs from 1 to 3. The stack trace is logged, not the message.
                    LoggerUtil.Warn(logger, "Failed when calling MARS service. Try: {0}, Error: {1}",
                        retryCount, ex.Exception.StackTrace);
                });
            // The fallback logs and then returns null instead of rethrowing.
            var fallbackPolicy = Policy<HttpResponseMessage>.Handle<HttpRequestException>()
                .FallbackAsync((HttpResponseMessage) null,
                    (ex, ctx) =>
                    {
                        LoggerUtil.Warn(logger, "Failed when calling MARS service. Error: {0}", ex.Exception.StackTrace);
                        return Task.CompletedTask;
                    });
            return fallbackPolicy.WrapAsync(retryPolicy);
        }

        private static HttpClient BuildHttpClient(string baseUrl, string userAgent)
        {
            // Throws when baseUrl is null or not an absolute URI.
            var uri = new Uri(baseUrl);

            return new HttpClient
            {
                Timeout = TimeSpan.FromSeconds(100d),
                BaseAddress = uri,
                DefaultRequestHeaders =
                {
                    {"Accept", "application/json"},
                    {"User-Agent", userAgent}
                }
            };
        }

        private IEnumerable<MarsSuggestionItem> GetMarsSuggestionItems(PredictionResult predictionResult)
        {
            // Pairs by position; Zip stops at the shorter sequence, so unmatched probabilities or
            // objects are dropped.
            return predictionResult.Probabilities.Zip(predictionResult.Objects, (prob, obj) => (prob, obj))
                .Select(pair => new MarsSuggestionItem(pair.obj.Value, pair.prob));
        }

        private async Task<HttpResponseMessage> PostPredictionRequest(string jsonRequest, string accessToken,
            CancellationToken cancellationToken)
        {
            // The message is disposed once SendAsync completes; the returned response is owned by
            // the caller.
            using var requestMessage = new HttpRequestMessage(HttpMethod.Post, PREDICT_PATH);
            // Set per request rather than as a default header, so each call can carry a different
            // token on the shared client.
            requestMessage.Headers.Add("Authorization", "Bearer " + accessToken);
            requestMessage.Content = new StringContent(jsonRequest, System.Text.Encoding.UTF8,
                "application/json");

            return await client.SendAsync(requestMessage, cancellationToken);
        }
    }

    [Service()]
    internal class MarsServiceFactory : IMarsServiceFactory
    {
        private readonly ILogManager logManager;
        private readonly IModelerVersionProvider modelerVersionProvider;

        public MarsServiceFactory(ILogManager logManager, IModelerVersionProvider modelerVersionProvider)
        {
            this.logManager = logManager;
            this.modelerVersionProvider = modelerVersionProvider;
        }

        public IMarsService Create(string baseUrl)
        {
            // Each created service gets its own HttpClient and reads the user agent at creation
            // time.
            return new MarsService(baseUrl, modelerVersionProvider.GetModelerUserAgent(), logManager);
        }
    }

    [Service]
    public class MarsServiceProxy : IMarsServiceProxy
    {
        /// <summary>
        /// Created on the first Predict or HealthCheck call. The endpoint is read once at that
        /// moment and kept for the proxy's lifetime.
        /// </summary>
        private readonly Lazy<IMarsService> serviceFactory;
        private readonly IAccessTokenProvider accessTokenProvider;

        public MarsServiceProxy(IMarsServiceFactory serviceFactory, IMarsSettingsProvider marsSettingsProvider,
            IAccessTokenProvider accessTokenProvider)
        {
            this.accessTokenProvider = accessTokenProvider;
            this.serviceFactory =
                new Lazy<IMarsService>(() => serviceFactory.Create(marsSettingsProvider.EndPoint));
        }

        public async Task<Dictionary<IMxFlow, IEnumerable<MarsSuggestionItem>>> Predict(ISuggestionContext context, IEnumerable<IMxObject> objects,
            IEnumerable<IMxFlow> flows, IReadOnlyList<IMxFlow> suggestionPoints,
            CancellationToken cancellationToken)
        {
            // The token is fetched on every call, so it is not tied to the cached service.
            var accessToken = accessTokenProvider.GetAccessToken().ValueOrDefault().ToUnsecuredString();
            return await serviceFactory.Value.Predict(accessToken, context, objects, flows, suggestionPoints, cancellationToken);
        }

        public async Task<bool> HealthCheck(CancellationToken cancellationToken)
        {
            // The health check sends no token.
            return await serviceFactory.Value.HealthCheck(cancellationToken);
        }
    }
}
