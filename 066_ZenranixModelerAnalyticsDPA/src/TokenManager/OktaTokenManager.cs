/*
 * Obtains and caches an OAuth2 client-credentials access token from Okta. GetTokenAsync admits one
 * caller at a time and fetches only when the cached token has reached its computed expiration
 * time. A fetch posts a form with a fixed grant type and scope, authenticated by a Basic header
 * built from the client id and secret. On success the token's expiration is stored and the attempt
 * counter is reset. A 401 or 400 throws at once. Any other failure waits a fixed period and
 * retries by recursion until the attempt counter exceeds the retry limit.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Modeler.Analytics.DPA.TokenManager.Exceptions;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zenranix.Modeler.Analytics.DPA.TokenManager
{
    class OktaTokenErrorResponse
    {
        public string ErrorCode { get; set; }

        public string ErrorSummary { get; set; }

        public string ErrorLink { get; set; }

        public string ErrorId { get; set; }

        public IList<string> ErrorCauses { get; set; }
    }

    [Service]
    class OktaTokenManager : ITokenManager
    {
        
#pragma warning disable S1144
        /// <summary>
        /// Accepts any HttpMessageHandler; the public constructor below passes a new
        /// HttpClientHandler.
        /// </summary>
        internal OktaTokenManager(HttpMessageHandler handler, IOktaTokenManagerOptions options)
        {
            httpClient = new HttpClient(handler);
            oauth2Url = options.AuthorizationServerUri;
            clientId = options.ClientId;
            clientSecret = options.ClientSecret;
            waitDuration = options.BaseRetryWaitPeriod;
            expirationBuffer = options.ExpiryBuffer;
            maxRetryCount = options.MaxRetryCount;
        }
      
        public OktaTokenManager(IOktaTokenManagerOptions options) : this(new HttpClientHandler(), options)
        {
        }

        private const string GRANT_TYPE = "grant_type";
        private const string SCOPE = "scope";
        private const string CLIENT_CREDENTIALS = "client_credentials";
        private const string DP_API = "dp_api";
        
        //https://tools.ietf.org/html/rfc6585#section-4
        private const int TOO_MANY_REQUESTS_ERROR = 429;

        private string currentToken = string.Empty;
        /// <summary>
        /// Starts at construction time, so the first GetTokenAsync call sees the token as expired
        /// and fetches one.
        /// </summary>
        private DateTime expirationTime = DateTime.UtcNow;
        private readonly TimeSpan waitDuration;
        /// <summary>
        /// One slot, so concurrent callers never start parallel fetches; a waiting caller reuses
        /// the token stored by the caller ahead of it.
        /// </summary>
        private readonly SemaphoreSlim tokenSemaphore = new SemaphoreSlim(1, 1);
        private readonly HttpClient httpClient;
        private readonly string oauth2Url;
        private readonly string clientId;
        private readonly string clientSecret;
        private readonly TimeSpan expirationBuffer;
        /// <summary>
        /// Counts requests across calls; it is reset after a success or when the retry limit is
        /// reached.
        /// </summary>
        private int totalAttempts;
        private readonly int maxRetryCount;

        private readonly JsonSerializerSettings snakeCaseSerializerSettings = new JsonSerializerSettings
        {
            ContractResolver = new DefaultContractResolver
            {
                NamingStrategy = new SnakeCaseNamingStrategy()
            }
        };

        private readonly JsonSerializerSettings camelCaseSerializerSettings = new JsonSerializerSettings
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver()
        };

        public async Task<string> GetTokenAsync()
        {
            try
            {
                await tokenSemaphore.WaitAsync();

                // The stored expiration already has the buffer subtracted, so renewal happens
                // before Okta's own expiry.
                if (DateTime.UtcNow >= expirationTime)
                {
                    currentToken = await GetTokenFromOkta();
                }

                return currentToken;
            }
            finally
            {
                // Released even when the fetch throws, so a failed request does not block later
                // callers.
                tokenSemaphore.Release();
            }
        }

        private async Task<string> GetTokenFromOkta()
        {
            // Trace with maxRetryCount 3 and a fresh counter at 0: failing requests raise it to 1,
            // 2, 3 and 4, and the fifth call throws. That is four requests. After a reset to 1,
            // only three requests are sent before the throw.
            if (totalAttempts > maxRetryCount)
            {
                totalAttempts = 1;
                throw new MaxRetryCountReachedException($"Unable to get the token after {maxRetryCount} tries.");
            }

            var tokenRequestMessage = CreateTokenRequestMessage();
            var tokenResponse = await httpClient.SendAsync(tokenRequestMessage);

            // Counted only after a response arrives. If SendAsync itself throws, the exception
            // leaves GetTokenAsync and the attempt is not counted.
            totalAttempts++;

            if (tokenResponse.IsSuccessStatusCode)
            {
                return await DeserializeTokenFromOkta(tokenResponse);
            }

            // The 401 and 400 paths throw without resetting the counter, so their attempts carry
            // into the next fetch.
            if (tokenResponse.StatusCode == HttpStatusCode.Unauthorized)
            {
                throw new Exceptions.AuthenticationException($"Client: {clientId} is not authorized.");
            }

            if (tokenResponse.StatusCode == HttpStatusCode.BadRequest)
            {
                throw new InvalidRequestException("Okta token request is invalid. Getting bad request from the service.");
            }

            // We will retry in case of any error other than 200, 400 and 401.
            if (tokenResponse.StatusCode == (HttpStatusCode) TOO_MANY_REQUESTS_ERROR)
            {
                // The 429 path and the general failure path behave the same: a fixed wait, then a
                // recursive retry. The wait does not grow between attempts.
                await Delay();
                return await GetTokenFromOkta();
            }

            await Delay();
            return await GetTokenFromOkta();
        }

        private async Task<string> DeserializeTokenFromOkta(HttpResponseMessage tokenResponse)
        {
            // Taken before the body is read. For example, an ExpiresIn of 3600 with a 60-second
            // buffer gives an expiration of this time plus 3540 seconds.
            var requestTimestamp = DateTime.UtcNow;
            var oktaResponse = await DeserializeOktaResponse<OktaTokenResponse>(tokenResponse, snakeCaseSerializerSettings);
            expirationTime = requestTimestamp.AddSeconds(oktaResponse.ExpiresIn - expirationBuffer.TotalSeconds);
            
            // Reset to 1, the same value the retry-limit path uses.
            totalAttempts = 1;

            return oktaResponse.AccessToken;
        }

        private HttpRequestMessage CreateTokenRequestMessage()
        {
            var credentialValue = EncodeCredential(clientId, clientSecret);

            var requestMessage = new HttpRequestMessage(HttpMethod.Post, oauth2Url)
            {
                Headers = { { "Authorization", "Basic " + credentialValue } }
            };

            Dictionary<string, string> formData = new Dictionary<string, string>();

            // Sent form-url-encoded as grant_type=client_credentials and scope=dp_api.
            formData.Add(GRANT_TYPE, CLIENT_CREDENTIALS);
            formData.Add(SCOPE, DP_API);
            requestMessage.Content = new FormUrlEncodedContent(formData);

            return requestMessage;
        }

        private static string EncodeCredential(string userName, string password)
        {
            // A null, empty or whitespace client id throws before any request is made. A null
            // secret becomes empty, giving "id:".
            if (string.IsNullOrWhiteSpace(userName))
            {
                throw new ArgumentNullException(nameof(userName));
            }

            if (password == null)
            {
                password = "";
            }

            Encoding encoding = Encoding.UTF8;
            string credential = userName + ":" + password;
            
            // Base64 of the UTF-8 bytes of "id:secret", the form HTTP Basic authentication
            // expects.
            return Convert.ToBase64String(encoding.GetBytes(credential));
        }

        private async Task<T> DeserializeOktaResponse<T>(HttpResponseMessage response, JsonSerializerSettings serializerSettings)
        {
            try
            {
                // Any read or JSON failure is rethrown as TokenRequestException, with the original
                // exception kept as the inner exception.
                var value = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<T>(value, serializerSettings);
            }
            catch (Exception ex)
            {
                throw new TokenRequestException("Error occurred while reading Okta token response.", ex);
            }
        }
        
        private async Task Delay()
        {
            await Task.Delay(waitDuration);
        }
    }
}
