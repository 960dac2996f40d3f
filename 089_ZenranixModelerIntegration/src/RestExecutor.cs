/*
 * Sends HTTP requests described by a modeled REST operation and records an analytics event for
 * each one. The sync and async paths work the same way. Each resolves the full URL and creates a
 * disposable RestSharp client with no base URL. It wraps that client in the modeler's RestClient
 * along with settings, proxy, URL censor and data protector. It then builds a RestSharp request
 * with the method, timeout, headers and optional body. A malformed URI becomes an error response
 * instead of an exception, and analytics are sent for that case as well as for normal responses.
 */
using System;
using System.Threading.Tasks;
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Rest;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Network;
using Zenranix.Modeler.Utility.Network.Rest;
using Zenranix.Modeler.Utility.Security;
using Zenranix.Modeler.Utility.Versioning;
using RestSharp;
using IModelerVersionProvider = Zenranix.Modeler.Utility.IModelerVersionProvider;

namespace Zenranix.Modeler.Integration
{
	[ServiceAttribute]
	public class RestExecutor : IRestExecutor
	{
		private readonly IModelerSettingsManager modelerSettingsManager;
		private readonly IWebProxyManager webProxyManager;
		private readonly IHttpClientFactory httpClientFactory;
		private readonly IUrlCensor urlCensor;
		private readonly IModelerVersionProvider modelerVersionProvider;
		private readonly IDataProtector dataProtector;
		private readonly IAnalyticsEventManager analyticsEventManager;

		public RestExecutor(IModelerSettingsManager modelerSettingsManager, IWebProxyManager webProxyManager, IHttpClientFactory httpClientFactory, IUrlCensor urlCensor, IModelerVersionProvider modelerVersionProvider, IDataProtector dataProtector, IAnalyticsEventManager analyticsEventManager)
		{
			this.modelerSettingsManager = modelerSettingsManager;
			this.webProxyManager = webProxyManager;
			this.httpClientFactory = httpClientFactory;
			this.urlCensor = urlCensor;
			this.modelerVersionProvider = modelerVersionProvider;
			this.dataProtector = dataProtector;
			this.analyticsEventManager = analyticsEventManager;
		}

		/// <summary>
		/// Spaces become dashes so the version stays one User-Agent token, e.g. '9.1 build 5'
		/// becomes '9.1-build-5'.
		/// </summary>
		private string ModelerVersion => modelerVersionProvider.GetVersionWithBuildNumber().Replace(' ', '-');
		private string UserAgent => "ZenranixRestConnector/" + ModelerVersion;

		private RestRequest GenerateRestRequestObject(HttpRequest httpRequest, string path, NoBaseUrlRestSharpClient restSharpClient, out Zenranix.Modeler.Utility.Network.Rest.IRestClient restClient)
		{
			// The User-Agent is also added as a default header here, besides being passed to the
			// client's constructor.
			restSharpClient.AddDefaultHeader("User-Agent", UserAgent);
			// The out parameter returns this wrapper, and callers execute the request through it
			// rather than through the raw RestSharp client.
			restClient = new Zenranix.Modeler.Rest.RestClient(modelerSettingsManager, webProxyManager, restSharpClient, urlCensor, dataProtector);
			var request = new RestRequest(path, ToMethod(httpRequest.HttpMethod))
			{
				Timeout = TimeSpan.FromMilliseconds(httpRequest.TimeOut)
			};
			request.AddHeaders(httpRequest.Headers);
			// A body is added only when present, and it is always sent as JSON-format string data,
			// whatever its content.
			httpRequest.Body.Do(bodyContent => request.AddStringBody(bodyContent, DataFormat.Json));
			return request;
		}

		public HttpResponse SendRequest(HttpRequest httpRequest, RestOperation operation)
		{
			var path = HttpRequestUtil.GetFullyResolvedUrl(httpRequest);
			// The using declaration disposes the client when the method returns, after execution
			// and analytics.
			using var restSharpClient = new NoBaseUrlRestSharpClient(httpClientFactory, UserAgent);
			var request = GenerateRestRequestObject(httpRequest, path, restSharpClient, out var restClient);
			HttpResponse result;
			try
			{
				result = HttpResponse.From(restClient.Execute(request));
			}
			catch (UriFormatException e)
			{
				// Only UriFormatException is turned into a response. Any other exception
				// propagates, and then no analytics event is sent.
				result = new ErrorResponse(e.Message);
			}
			SendAnalytics(operation, httpRequest, result);
			return result;
		}

		public async Task<HttpResponse> SendRequestAsync(HttpRequest httpRequest, RestOperation operation)
		{
			var path = HttpRequestUtil.GetFullyResolvedUrl(httpRequest);
			using var restSharpClient = new NoBaseUrlRestSharpClient(httpClientFactory, UserAgent);
			var request = GenerateRestRequestObject(httpRequest, path, restSharpClient, out var restClient);
			HttpResponse result;
			try
			{
				result = HttpResponse.From(await restClient.ExecuteAsync<RestResponse>(request));
			}
			catch (UriFormatException e)
			{
				// Same conversion as the sync path, so both paths return the same kind of error
				// response.
				result = new ErrorResponse(e.Message);
			}
			SendAnalytics(operation, httpRequest, result);
			return result;
		}

		private void SendAnalytics(RestOperation restOperation, HttpRequest httpRequest, HttpResponse httpResponse)
		{
			// The event is passed as a factory, so headers, the censored URL and the status are
			// read whenever the manager invokes it.
			analyticsEventManager.SendEvent(() =>
			{
				// Only header names are reported, never their values.
				var includedHeaders = httpRequest.Headers
					.SelectNotNull(entry => entry.Key);
				
				return new SendRestRequestAnalyticsEvent(
					restOperation.Container.ID,
					restOperation.ID,
					restOperation.Container.AuthenticationType.GetCaption(),
					httpRequest.HttpMethod.GetCaption(),
					includedHeaders.CompactCommaSeparated(),
					urlCensor.CensorParameters(HttpRequestUtil.GetFullyResolvedUrl(httpRequest)),
					httpResponse.GetStatus(),
					httpResponse.GetContent().Select(_ => "(omitted)").ValueOrElse("")
					);
			});
		}

		/// <summary>
		/// Maps the seven modeled verbs one-to-one. Any other value throws NotSupportedException
		/// while the request is being built.
		/// </summary>
		private static Method ToMethod(HttpMethod method) =>
			method switch
			{
				HttpMethod.Get => global::RestSharp.Method.Get,
				HttpMethod.Post => global::RestSharp.Method.Post,
				HttpMethod.Patch => global::RestSharp.Method.Patch,
				HttpMethod.Put => global::RestSharp.Method.Put,
				HttpMethod.Delete => global::RestSharp.Method.Delete,
				HttpMethod.Head => global::RestSharp.Method.Head,
				HttpMethod.Options => global::RestSharp.Method.Options,
				_ => throw new NotSupportedException($"Method `{method}` is not supported.")
			};
	}
}
