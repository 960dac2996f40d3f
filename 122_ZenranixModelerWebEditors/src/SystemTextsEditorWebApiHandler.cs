/*
 * Serves the system-texts editor's HTTP API, routing on the first path segment to handlers that
 * read, save, translate or reset texts through the system-texts manager. Each manager call returns
 * a result object. A failed result becomes an error response with status 500, and a save body
 * without an identifier gets 400. Otherwise the handler writes JSON straight to the response
 * stream and returns Ok. The model route instead writes the current project's default model
 * dependencies with a writer built once in the constructor, and unknown segments get NotFound.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Net;
using System.Threading;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Web;
using Zenranix.Modeler.WebEditors.Model;
using Zenranix.Modeler.WebServer;
using Zenranix.Modeler.WebEditors.Texts;

namespace Zenranix.Modeler.WebEditors
{
	[Service]
	class SystemTextsEditorWebApiHandler: BaseModelerWebServerHandler
	{
		private IProjectManager _projectManager;

		private IWebSystemTextsManager _systemTextsManager;

		public SystemTextsEditorWebApiHandler(IProjectManager projectManager, IWebSystemTextsManager systemTextsManager)
		{
			_projectManager = projectManager;
			_systemTextsManager = systemTextsManager;

			// The writer is built once from the database type cache and reused for every model
			// request.
			webEditorWriter = new WebEditorWriter(Storage.Database.TypeCache);
		}

		public override string Prefix => "/component/system-texts-editor/api/";

		private readonly WebEditorWriter webEditorWriter;

		public override Task HandleAsync(HttpListenerRequest request, HttpListenerResponse response, CancellationToken ct = default)
		{
			string[] segments = GetSegments(request);

			// The first segment alone selects the handler, and any further segments are ignored.
			switch (segments[0])
			{
				case "model":
					return HandleModelRequest(response);
				case "texts":
					return HandleSystemTextsRequest(response);
				case "save":
					return HandleSaveSystemTextsRequest(request, response);
				// This route produces translations and then persists them; the returned texts come
				// from the same call that fed the update.
				case "maia-translations":
					return HandleGenerateAITranslationsRequest(response);
				case "reset-translations":
					return HandleResetTranslationRequest(response);
			}

			return NotFound(response);
		}

		private Task HandleModelRequest(HttpListenerResponse response)
		{
			var project = _projectManager.Project;
			// Without an open project there is no model to describe, so the caller gets NotFound
			// instead of an empty array.
			if (project == null)
			{
				return NotFound(response);
			}

			IEnumerable<ModelDependency> modelDependencies = ModelDependency.GetDefaultDependencies(project);

			response.ContentType = "application/json";
			using var jsonWriter = new Utf8JsonWriter(response.OutputStream);

			jsonWriter.WriteStartArray();

			foreach (var modelDependency in modelDependencies)
			{
				// Each dependency becomes one element of the JSON array: its unit is written with
				// the dependency as context, which supplies the unit ID recorded on the object.
				webEditorWriter.WriteObject(modelDependency.Unit, modelDependency, jsonWriter);
			}

			jsonWriter.WriteEndArray();

			return Ok(response);
		}

		private Task HandleSystemTextsRequest(HttpListenerResponse response)
		{
			response.ContentType = "application/json";

			var result = _systemTextsManager.GetSystemTextsData();

			// Failed is checked before Value is read, so a failing manager call never reaches the
			// serialization below.
			if (result.Failed)
			{
				return ErrorResponse<SystemTextsEditorData>(response, HttpStatusCode.InternalServerError, result);
			}

			var systemTextsEditorData = result.Value;

			using var jsonWriter = new Utf8JsonWriter(response.OutputStream);

			jsonWriter.WriteStartObject();
			jsonWriter.WritePropertyName("systemTextsDictionary");
			// WriteRawValue inserts the dictionary exactly as WebJsonSerializer produced it, so
			// that serializer's naming rules apply inside it. The surrounding property names are
			// fixed here, and "enableAITranslations" carries the EnableMaiaTranslations flag.
			jsonWriter.WriteRawValue(WebJsonSerializer.Serialize(systemTextsEditorData.Dictionary));
			jsonWriter.WritePropertyName("enableAITranslations");
			jsonWriter.WriteBooleanValue(systemTextsEditorData.EnableMaiaTranslations);
            jsonWriter.WritePropertyName("defaultLanguageCode");
            jsonWriter.WriteStringValue(systemTextsEditorData.DefaultLanguageCode);
            jsonWriter.WritePropertyName("defaultLanguageDescription");
            jsonWriter.WriteStringValue(systemTextsEditorData.DefaultLanguageDescription);
            jsonWriter.WriteEndObject();

			return Ok(response);
		}

		private Task HandleSaveSystemTextsRequest(HttpListenerRequest request, HttpListenerResponse response)
		{
			using StreamReader sr = new StreamReader(request.InputStream);

			response.ContentType = "application/json";

			var jsonString = sr.ReadToEnd();
			using var jsonDoc = JsonDocument.Parse(jsonString);

			var jsonData = JsonSerializer.Deserialize<SaveRequestJson>(jsonString);

			// Identifier is required, but a missing newText is saved as an empty string. For
			// example, the body {"identifier":"x"} stores "" for x.
			if (jsonData == null || jsonData.Identifier == null)
			{
				return ErrorResponse(response, HttpStatusCode.BadRequest, "Request was invalid.");
			}

			Result saveNewTextResult = _systemTextsManager.SaveNewText(jsonData.Identifier, jsonData.NewText ?? "");

			if (saveNewTextResult.Failed)
			{
				return ErrorResponse(response, HttpStatusCode.InternalServerError, saveNewTextResult);
			}

			return Ok(response);
		}

		private Task HandleGenerateAITranslationsRequest(HttpListenerResponse response)
		{
			response.ContentType = "application/json";

			var maiaTranslationsResult = _systemTextsManager.MaiaTranslate();

			if (maiaTranslationsResult.Failed)
			{
				return ErrorResponse<Dictionary<string, SystemTextValue>>(response, HttpStatusCode.InternalServerError, maiaTranslationsResult);
			}
			else
			{
				// The translated values are reduced to a key-to-Text map before they are
				// persisted. The response below still returns the full translated value objects.
				var updateTranslationsResult = _systemTextsManager.UpdateDocumentWithTranslations(maiaTranslationsResult.Value.ToDictionarySafe(v => v.Key, v => v.Value.Text));
				if (updateTranslationsResult.Failed)
				{
					return ErrorResponse(response, HttpStatusCode.InternalServerError, updateTranslationsResult);
				}
				else
				{
					using var jsonWriter = new Utf8JsonWriter(response.OutputStream);
					jsonWriter.WriteStartObject();
					jsonWriter.WritePropertyName("translatedTextsDictionary");
					jsonWriter.WriteRawValue(WebJsonSerializer.Serialize(maiaTranslationsResult.Value));
					jsonWriter.WriteEndObject();

					return Ok(response);
				}
			}
		}

		private Task HandleResetTranslationRequest(HttpListenerResponse response)
		{
			// A successful reset returns no body, only Ok.
			var resetResult = _systemTextsManager.ResetTranslation();

			if (resetResult.Failed)
			{
				return ErrorResponse(response, HttpStatusCode.InternalServerError, resetResult);
			}

			return Ok(response);
		}

		/// <summary>
		/// This is the save request body. JsonPropertyName maps the camel-case keys, because the
		/// default JsonSerializer matching is case-sensitive.
		/// </summary>
		internal class SaveRequestJson
		{
			[JsonPropertyName("newText")]
			public string NewText { get; set; }

			[JsonPropertyName("identifier")]
			public string Identifier { get; set; }
		}
	}
}
