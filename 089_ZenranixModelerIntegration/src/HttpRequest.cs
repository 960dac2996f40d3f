/*
 * Turns either a modeled REST operation or a relayed request into an immutable HTTP request
 * record. Both entry points resolve the method, the optional body and the headers. Headers are
 * authorization headers from the optional scheme followed by the request's own headers, merged by
 * CombinedHeadersFactory. ConstructHttpRequest then picks the record subtype from whether a base
 * URL exists and how the path parses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Settings;

namespace Zenranix.Modeler.Integration
{
	public abstract record HttpRequest(
		HttpMethod HttpMethod,
		int TimeOut,
		List<KeyValuePair<string, string>> Headers,
		Option<string> Body
	)
	{
		public static HttpRequest From(RestOperation operation, IConfiguration configuration,
			ISecretManager secretManager)
		{
			var httpMethod = operation.Method.HttpMethod;
			var timeOut = operation.TimeoutInMilliseconds;
			// The `as` cast yields null for methods without a body, so a payload is produced only
			// for body-carrying methods.
			var body = Option.From(operation.Method as RestOperationMethodWithBody)
				.Select(withBody => withBody.Body.GetRequestPayload());
			var headers = BuildHeaders(operation.Container.AuthenticationScheme,
				operation.GetResolvedHeaderKeyValuePairs.ToList(), configuration, secretManager).ToList();
			return ConstructHttpRequest(operation.BaseUrl, operation.GetExpandedPath(),
				timeOut, headers, body, httpMethod);
		}
		
		public static HttpRequest FromRelayedRequest(RelayedRequest request,
			AuthenticationScheme? authenticationScheme, IConfiguration configuration, ISecretManager secretManager)
		{
			// Single throws unless exactly one HttpMethod caption matches the relayed method text,
			// compared case-insensitively.
			var httpMethod = EnumUtil.GetValues<HttpMethod>()
				.Single(m => StringUtil.EqualsIgnoreCase(EnumUtil.GetCaption(m), request.Method));
			var body = Option.From(request.Body);
			var headers = BuildHeaders(
				authenticationScheme, 
				request.Headers.Select(x => new KeyValuePair<string, string>(x.Key, x.Val)),
				configuration, secretManager).ToList();
			// Relayed requests carry no timeout of their own, so a fixed 120000 ms (two minutes)
			// is used.
			return ConstructHttpRequest(request.BaseUrl, request.Url, 120000, headers, body, httpMethod);
		}

		public static IEnumerable<KeyValuePair<string, string>> BuildHeaders(Option<AuthenticationScheme>
			authentication, IEnumerable<KeyValuePair<string, string>> headers, IConfiguration configuration,
			ISecretManager secretManager)
		{
			// Authorization headers are placed ahead of the supplied headers in the sequence
			// handed to the factory.
			return CombinedHeadersFactory.Build(CreateAuthorizationHeaders(authentication, configuration, secretManager)
				.Concat(headers));
		}

		private static IEnumerable<KeyValuePair<string, string>> CreateAuthorizationHeaders(Option<AuthenticationScheme>
			authentication, IConfiguration configuration, ISecretManager secretManager)
		{
			// An empty scheme option gives no authorization headers; each generated tuple becomes
			// a key-value pair.
			return authentication
				.AsEnumerable()
				.SelectMany(scheme => AuthenticationHeaderGenerator.From(scheme, configuration, secretManager).AsEnumerable())
				.Select(header => new KeyValuePair<string, string>(header.Item1, header.Item2));
		}

		private static HttpRequest ConstructHttpRequest(string baseUrl, string expandedPath, int timeOut,
			List<KeyValuePair<string, string>> headers, Option<string> body, HttpMethod httpMethod)
		{
			// With a null or empty base, the path stands alone and may be relative or absolute.
			if (string.IsNullOrEmpty(baseUrl))
			{
				return new NoBaseOnlyPathRequest(new Uri(expandedPath, UriKind.RelativeOrAbsolute), httpMethod,
					timeOut, headers, body);
			}

			// A non-empty base that is not an absolute URI makes this constructor throw.
			var baseUri = new Uri(baseUrl, UriKind.Absolute);

			// Relative parsing is tried first, so a path that parses both ways is treated as
			// relative.
			if (Uri.TryCreate(expandedPath, UriKind.Relative, out var relativeUri))
			{
				return new BaseWithRelativePathRequest(baseUri, relativeUri,
					httpMethod, timeOut, headers, body);
			}

			if (Uri.TryCreate(expandedPath, UriKind.Absolute, out var absoluteUri))
			{
				return new BaseWithAbsolutePathRequest(baseUri, absoluteUri, 
					httpMethod, timeOut, headers, body);
			}

			// Reached only when the path parses neither as relative nor as absolute.
			throw new NotSupportedException();
		}
	}

	/// <summary>
	/// Request with no base URL, whose Url is the expanded path exactly as parsed.
	/// </summary>
	public sealed record NoBaseOnlyPathRequest(
		Uri Url,
		HttpMethod HttpMethod,
		int TimeOut,
		List<KeyValuePair<string, string>> Headers,
		Option<string> Body
	) : HttpRequest(HttpMethod, TimeOut, Headers, Body);
}
