/*
 * Base for clients of one REST service. Subclasses build URIs from the endpoint with
 * CreateEndpointUri, then call RequestAsync for JSON data or RequestFileAsync for a raw stream.
 * Both go through DoRequestAsync, which sends the request through the proxy-aware client created
 * at construction and turns the status code into a processed result or a failure. No exception
 * escapes: every error becomes a failed Result. JSON bodies are read with camel-case property
 * names and, when schema text is given, validated against that schema first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Zenranix.Common.Util;
using NJsonSchema;

namespace Zenranix.Modeler.Utility.Rest
{
    public abstract class RestClientBase
    {
        /// <summary>
        /// Service name inserted into every exception message this class creates.
        /// </summary>
        protected readonly string serviceDisplayName;
        private readonly string endpoint;
        private readonly string userAgent;
        private readonly IProxyAwareHttpClient httpClient;

        protected RestClientBase(string serviceDisplayName, string endpoint, string userAgent, ProxySettings proxySettings, IProxyAwareHttpClientFactory proxyAwareHttpClientFactory)
        {
            this.serviceDisplayName = serviceDisplayName;
            this.endpoint = endpoint.EnsureEndsWith("/");
            this.userAgent = userAgent;
            this.httpClient = proxyAwareHttpClientFactory.Create(proxySettings);
        }

        /// <summary>
        /// RequestAsync calls this for every request and defaults to no headers, while
        /// RequestFileAsync takes its headers from the caller instead.
        /// </summary>
        protected virtual IList<(string Name, string Value)> GetHeaders()
        {
            return new List<(string Name, string Value)>();
        }

        protected Uri CreateEndpointUri(string path, string queryString = null)
        {
            var uriBuilder = new UriBuilder(endpoint);
            uriBuilder.Path += path;

            if (!string.IsNullOrEmpty(queryString))
            {
                if (string.IsNullOrEmpty(uriBuilder.Query))
                {
                    uriBuilder.Query = queryString;
                }
                else
                {
                    uriBuilder.Query = uriBuilder.Query + "&" + queryString;
                }
            }

            return uriBuilder.Uri;
        }

        /// <summary>
        /// jSchema is the schema as JSON text; when it is null or empty the body is deserialized
        /// without validation.
        /// </summary>
        protected Task<Result<TData>> RequestAsync<TData>(Uri uri, string jSchema = null)
        {
            return DoRequestAsync(uri, GetHeaders(), jSchema, ProcessResponse<TData>);
        }

        /// <summary>
        /// On success the response is left open, since the caller reads the stream this returns.
        /// </summary>
        protected Task<Result<Stream>> RequestFileAsync(Uri uri, IEnumerable<(string Name, string Value)> headers)
        {
            return DoRequestAsync(uri, headers, null, ProcessFileResponse);
        }

        private async Task<Result<TData>> DoRequestAsync<TData>(
            Uri uri,
            IEnumerable<(string Name, string Value)> headers,
            string jSchema,
            Func<WebResponse, JsonSchema, Result<TData>> processResponseFunc)
        {
            try
            {
                var response = await httpClient.RequestAsync(uri, userAgent, headers).ConfigureAwait(false);
                // Only 200 OK is processed. 410 Gone becomes a ServiceGoneException, and every
                // other status becomes a ServiceConnectionException carrying the code and
                // description. In both failure cases the response is disposed.
                switch (response.StatusCode)
                {
                    case HttpStatusCode.OK:
                        // The schema is parsed on every request, and only for OK responses; a
                        // parse failure lands in the catch below.
                        return processResponseFunc(response, GetJsonSchema(jSchema));
                    case HttpStatusCode.Gone:
                        using (response)
                        {
                            return Result.Failure<TData>(new ServiceGoneException(serviceDisplayName));
                        }
                    default:
                        using (response)
                        {
                            return Result.Failure<TData>(new ServiceConnectionException(serviceDisplayName, response.StatusCode, response.StatusDescription));
                        }
                }
            }
            catch (Exception exception)
            {
                // Network failures and schema parse errors are returned as a failed Result instead
                // of being thrown.
                return Result.Failure<TData>(exception);
            }
        }

        private Result<TData> ProcessResponse<TData>(WebResponse response, JsonSchema jSchema)
        {
            try
            {
                using (var stream = response.GetResponseStream())
                {
                    using (var sr = new StreamReader(stream))
                    {
                        using (var jsonTextReader = new Newtonsoft.Json.JsonTextReader(sr))
                        {
                            var jsonSerializerSettings = new Newtonsoft.Json.JsonSerializerSettings
                            {
                                ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver()
                            };
                            var jsonSerializer = Newtonsoft.Json.JsonSerializer.Create(jsonSerializerSettings);

                            // The deserialized TData becomes a Result<TData> through an implicit
                            // conversion.
                            return jSchema != null
                                ? DeserializeWithSchemaValidation<TData>(jsonSerializer, jsonTextReader, jSchema)
                                : jsonSerializer.Deserialize<TData>(jsonTextReader);
                        }
                    }
                }
            }
            catch (InvalidServiceResponseException exception)
            {
                // Validation failures keep their own type. Any other error, such as malformed
                // JSON, is wrapped in a ServiceResponseException with the original as its inner
                // exception.
                return Result.Failure<TData>(exception);
            }
            catch (Exception exception)
            {
                return Result.Failure<TData>(new ServiceResponseException(serviceDisplayName, exception));
            }
        }

        private TData DeserializeWithSchemaValidation<TData>(Newtonsoft.Json.JsonSerializer jsonSerializer, Newtonsoft.Json.JsonReader jsonReader, JsonSchema jSchema)
        {
            var validationErrorMessages = new List<string>();
            TData result;

            // The whole document is read and validated before it is deserialized, so errors are
            // collected from all of it before any decision is made.
            var document = Newtonsoft.Json.Linq.JToken.ReadFrom(jsonReader);
            // Each schema error becomes one message. The document is converted to TData even when
            // errors exist, but the exception thrown below discards that result.
            validationErrorMessages.AddRange(jSchema.Validate(document).Select(error => error.ToString()));
            result = document.ToObject<TData>(jsonSerializer);

            if (validationErrorMessages.Any())
            {
                throw new InvalidServiceResponseException(serviceDisplayName, validationErrorMessages);
            }

            return result;
        }

        private Result<Stream> ProcessFileResponse(WebResponse response, JsonSchema jSchema)
        {
            try
            {
                return response.GetResponseStream();
            }
            catch (Exception exception)
            {
                return Result.Failure<Stream>(new ServiceResponseException(serviceDisplayName, exception));
            }
        }

        private JsonSchema GetJsonSchema(string schemaContent)
        {
            if (string.IsNullOrEmpty(schemaContent))
            {
                return null;
            }

            // The asynchronous parse is waited on synchronously.
            return JsonSchema.FromJsonAsync(schemaContent).GetAwaiter().GetResult();
        }
    }
}
