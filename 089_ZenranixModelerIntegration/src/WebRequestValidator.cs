/*
 * Checks REST requests that arrive as plain data. CheckRequestForProblems builds a temporary
 * service and operation from the request and runs every ISendChecker storage object's send check
 * on it. It then adds errors for invalid parameter names that are referenced in braces.
 * ValidateRelayedRequestStructure checks raw JSON against an embedded schema before deserializing
 * it into a RelayedRequest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Zenranix.Modeler.Integration.JsonSchema;

namespace Zenranix.Modeler.Integration
{
	public static class WebRequestValidator
	{
		/// <summary>
		/// Requires requestId, url, method and headers, while body and baseUrl may be absent. Each
		/// header must be an object with string key and val.
		/// </summary>
		private const string RELAYED_REQUEST_VALIDATION_SCHEMA = @"{
    ""type"": ""object"",
    ""properties"": {
        ""body"": {
            ""type"": ""string""
        },
        ""headers"": {
            ""type"": ""array"",
            ""items"": {
                ""type"": ""object"",
                ""properties"": {
                    ""key"": { ""type"": ""string"" },
                    ""val"": { ""type"": ""string"" }
                },
                ""required"": [""key"", ""val""]
            }
        },
        ""baseUrl"": {""type"": ""string""},
        ""url"": {""type"": ""string""},
        ""method"": {""type"": ""string""},
        ""requestId"": {""type"": ""string""}
    },
    ""required"": [""requestId"", ""url"", ""method"", ""headers""]
}";

		public static List<Problem> CheckRequestForProblems(RequestToBeChecked request, AuthenticationScheme authenticationScheme)
		{
			var operation = CreateRestOperation(request, authenticationScheme);
			var problems = new Problems(null);
			foreach (var storageObject in operation.GetAllStorageObjects<ISendChecker>())
			{
				storageObject.CheckForSend(problems);
			}
			CheckInvalidParameterNameUsage(operation, problems);
			// Only entries of type Problem are returned from everything collected.
			return problems.GetAllProblems().OfType<Problem>().ToList();
		}

		private static void CheckInvalidParameterNameUsage(RestOperation operation, IProblems problems)
		{
			// Only names that fail ParameterParser validation are considered further.
			var results = operation.Parameters.Select(p => p.Name)
				.Select(n => (name: n, result: ParameterParser.ValidateName(n)))
				.Where(n => n.result.Failed);
			foreach (var (name, result) in results)
			{
				var parameterPattern = "{" + name + "}";
				// A failing name is reported only if '{name}' appears in the path, in a header
				// value or in a string body; e.g. 'my id' is reported when the path contains '{my
				// id}'. JSON and implicit-mapping bodies are not searched.
				if (operation.Path.Value.Contains(parameterPattern) ||
				    operation.Headers.Any(h => h.Value.Value.Contains(parameterPattern)) ||
				    operation.Method is RestOperationMethodWithBody {Body: StringBody body} &&
				    body.ValueTemplate.Value.Contains(parameterPattern))
				{
					ProblemsUtil.AddErrorResult(problems, result);
				}
			}
		}

		public static bool ValidateRelayedRequestStructure(string contents, out RelayedRequest parsedRelayedRequest, out IList<string> validationErrors)
		{
			// The schema text is parsed again on every call.
			var validationSchema = JSchema.Parse(RELAYED_REQUEST_VALIDATION_SCHEMA);
			// JObject.Parse throws when the text is not a JSON object, so such input raises an
			// exception instead of returning false.
			var parsedJson = JObject.Parse(contents);
			if (parsedJson.IsValid(validationSchema, out validationErrors))
			{
				parsedRelayedRequest = JsonConvert.DeserializeObject<RelayedRequest>(contents);
				return true;
			}
			else
			{
				// On failure the out request is null, and validationErrors holds the schema
				// messages.
				parsedRelayedRequest = null;
				return false;
			}
		}

		private static RestOperation CreateRestOperation(RequestToBeChecked request, AuthenticationScheme authenticationScheme)
		{
			// The throwaway service has no folder container and gets a random GUID as its name.
			var consumedRestService = new ConsumedRestService(null, Guid.NewGuid().ToString(), new ValueTemplate(null, request.BaseUrl));
			if (authenticationScheme is BasicAuthenticationScheme)
			{
				// Any other scheme, including null, leaves the service with no authentication.
				consumedRestService.AuthenticationScheme = new BasicAuthenticationScheme(null); // username and password don't matter
			}
			var operation = new RestOperation(consumedRestService, "Request");
			
			request.OperationParameters.ForEach(p =>
				operation.Parameters.Add(new OperationParameter(operation, p.Name, new StringValue(null, p.TestValue))));
			request.QueryParameters.ForEach(p =>
				operation.QueryParameters.Add(new QueryParameter(operation, p.Name, p.TestValue)));
			request.Headers.ForEach(h =>
				operation.Headers.Add(new HeaderWithValueTemplate(operation, h.Key, new ValueTemplate(null, h.Val))));
			operation.Path = new ValueTemplate(null, request.Url);
			// The method name is parsed ignoring case, so 'get' and 'GET' both give Get. An
			// unknown name throws ArgumentException.
			var verb = (HttpMethod)Enum.Parse(typeof(HttpMethod), request.Method, true);
			operation.SetMethod(verb);
			// Only methods that carry a body get one. BodyType must be one of the three SDK type
			// names, and any other value, including null, throws.
			if (operation.Method is RestOperationMethodWithBody bodyMethod)
			{
				bodyMethod.Body = request.BodyType switch
				{
					"Rest$StringBody" => new StringBody(bodyMethod) {ValueTemplate = new ValueTemplate(null, request.Body)},
					"Rest$JsonBody" => new JsonBody(bodyMethod) {Value = request.Body},
					"Rest$ImplicitMappingBody" => new ImplicitMappingBody(bodyMethod) { TestValue = new StringValue(bodyMethod, request.Body)},
					_ => throw new NotSupportedException("Unsupported body type: " + request.BodyType)
				};
			}

			return operation;
		}
	}
}
