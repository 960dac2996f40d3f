/*
 * Client for the remote MARS prediction service. The constructor builds one HttpClient, one
 * resilience policy and one JSON setup, and every call reuses them. Predict packs the microflow
 * graph, caller context and a fixed whitelist of activity types into a request. It posts the
 * request through the policy, then maps each returned recommendation back to the flow it was
 * requested for. HealthCheck uses the same policy to probe a management endpoint. Transport errors
 * are retried and then turned into a null response, which both methods turn into
 * MarsApiCallFailedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.ObleVio.MarsService.Model;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Polly;
using Context = Polly.Context;

namespace Zenranix.Modeler.ObleVio.MarsService
{
    public class MarsService : IMarsService
    {
        #region Fields

        private readonly HttpClient client;
        private readonly IAsyncPolicy<HttpResponseMessage> httpRequestPolicy;
        private readonly JsonSerializerSettings jsonSerializerSettings;
        private readonly ILogger logger;

        /// <summary>
        /// Both paths are relative, so they resolve against BaseAddress. Under Uri rules, a base
        /// path without a trailing slash loses its last segment.
        /// </summary>
        private const string PREDICT_PATH = "mars/predict/4";
        private const string HEALTH_CHECK_PATH = "management/health";

        #endregion

        #region Constructors

        public MarsService(string baseUrl, string userAgent, ILogManager logManager)
        {
            this.logger = logManager.GetCurrentClassLogger();

            // NullValueHandling.Ignore leaves null members out of outgoing JSON and skips null
            // values when reading the response.
            this.jsonSerializerSettings = new JsonSerializerSettings
            {
                ContractResolver = new JsonSerializeMxObjectItemPropertiesContractResolver(),
                NullValueHandling = NullValueHandling.Ignore
            };

            this.client = BuildHttpClient(baseUrl, userAgent);
            this.httpRequestPolicy = BuildHttpRequestPolicy();
        }

        #endregion

        #region Methods

        public async Task<Dictionary<IMxFlow, IEnumerable<MarsSuggestionItem>>> Predict(string accessToken, ISuggestionContext context, IEnumerable<IMxObject> objects, IEnumerable<IMxFlow> flows, IReadOnlyList<IMxFlow> suggestionPoints, CancellationToken cancellationToken)
        {
            // Objects and Predict are lazy Select queries, run only when the request is
            // serialized. The whitelist sends the same 22 activity types on every call.
            var predictRequest = new PredictRequest
            {
                MicroflowGraph = new MarsMicroflowGraph
                {
                    Objects = objects.Select(mxObject => new MxObjectItem(mxObject)),
                    Flows = flows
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

            // The body is serialized once, so every retry posts the identical string, and the same
            // string feeds the context key.
            var jsonRequest = JsonConvert.SerializeObject(predictRequest, this.jsonSerializerSettings);
            // The Polly context gets as its operation key a SHA-256 hash of a string built from
            // the base address, the path and the request body. The policies built here do not read
            // that key.
            var responseMessage = await this.httpRequestPolicy
                                            .ExecuteAsync(async ctx => await PostPredictionRequest(jsonRequest, accessToken, cancellationToken),
                                                          new Context(HashUtil.CreateSHA256Hash($"{this.client.BaseAddress}/{PREDICT_PATH};${jsonRequest}")));

            // A null response means the fallback caught an HttpRequestException after every retry
            // failed.
            if (responseMessage == null)
            {
                throw new MarsApiCallFailedException("Failed when calling MARS service. No reply.");
            }

            // Any status other than 200, including other 2xx codes, is treated as failure.
            if (responseMessage.StatusCode != HttpStatusCode.OK)
            {
                throw new MarsApiCallFailedException($"Failed when calling MARS service. Status Code {responseMessage.StatusCode}.");
            }

            var marsApiResponse = await responseMessage.Content.ReadAsStringAsync();
            var predictionResults = JsonConvert.DeserializeObject<PredictResponse>(marsApiResponse, this.jsonSerializerSettings);

            // Single throws if a returned FlowId matches no suggestion point, or more than one.
            // ToDictionary throws if two recommendations name the same flow.
            return predictionResults
                   .Recommendations
                   .ToDictionary(x => suggestionPoints.Single(y => y.Id == x.FlowId),
                                 GetMarsSuggestionItems);
        }

        /// <summary>
        /// Returns false for a non-200 status and throws only when the policy yields no response.
        /// Exceptions the policies do not handle pass straight through.
        /// </summary>
        public async Task<bool> HealthCheck(CancellationToken cancellationToken)
        {
            var responseMessage = await this.httpRequestPolicy.ExecuteAsync(async ctx => await this.client.GetAsync(HEALTH_CHECK_PATH, cancellationToken),
                                                                            new Context(HashUtil.CreateSHA256Hash(HEALTH_CHECK_PATH)));

            if (responseMessage == null)
            {
                throw new MarsApiCallFailedException("Failed when calling MARS service. No reply.");
            }

            return responseMessage.StatusCode == HttpStatusCode.OK;
        }

        private IAsyncPolicy<HttpResponseMessage> BuildHttpRequestPolicy()
        {
            // Retries up to 3 times after the first attempt, so a request is tried at most 4
            // times. Only HttpRequestException is handled; cancellation and timeout exceptions
            // pass through both policies.
            var retryPolicy = Policy<HttpResponseMessage>.Handle<HttpRequestException>()
                                    .RetryAsync(3, (Action<DelegateResult<HttpResponseMessage>, int>) ((ex, retryCount) => LoggerUtil.Warn(this.logger, "Failed when calling MARS service. Try: {0}, Error: {1}", retryCount, ex.Exception.StackTrace)));

            var fallback = Policy<HttpResponseMessage>.Handle<HttpRequestException>()
                                 .FallbackAsync(default(HttpResponseMessage), (ex, ctx) =>
                                 {
                                     LoggerUtil.Warn(this.logger, "Failed when calling MARS service. Error: {0}", ex.Exception.StackTrace);
                                     return Task.CompletedTask;
                                 }
                                 );


            // The fallback wraps the retry, so it sees an exception only after all retries are
            // spent, and then returns null instead of throwing.
            return fallback.WrapAsync(retryPolicy);
        }

        private static HttpClient BuildHttpClient(string baseUrl, string userAgent)
        {
            // new Uri throws UriFormatException for a relative or malformed baseUrl, so a bad
            // address fails in the constructor.
            var uri = new Uri(baseUrl);

            return new HttpClient
            {
                Timeout = TimeSpan.FromSeconds(100),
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
            // Zip pairs by position and stops at the shorter list. Probabilities [0.7, 0.2] with
            // objects [A, B, C] yield (A, 0.7) and (B, 0.2); C is dropped.
            return predictionResult.Probabilities.Zip(predictionResult.Objects, (prob, obj) => (prob, obj))
                                   .Select(pair => new MarsSuggestionItem(pair.obj.Value, pair.prob));
        }

        private async Task<HttpResponseMessage> PostPredictionRequest(string jsonRequest, string accessToken, CancellationToken cancellationToken)
        {
            // A new message is built for each attempt because HttpClient refuses to send the same
            // HttpRequestMessage twice. Disposing the request leaves the returned response open
            // for the caller.
            using (var requestMessage = new HttpRequestMessage(HttpMethod.Post, PREDICT_PATH))
            {
                // The token is set per request rather than in DefaultRequestHeaders, because each
                // Predict call may pass a different token.
                requestMessage.Headers.Add("Authorization", $"Bearer {accessToken}");
                requestMessage.Content = new StringContent(jsonRequest, Encoding.UTF8, "application/json");

                return await this.client.SendAsync(requestMessage, cancellationToken);
            }
        }

        #endregion
    }
}
