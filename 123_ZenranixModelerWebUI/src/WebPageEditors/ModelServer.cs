/*
 * Answers page-editor requests that come from JavaScript. It matches the URL path after a fixed
 * prefix against three resources and replies through the callbacks. The project comes from the
 * form passed in at construction, and units are serialized with WriteSdkObject against the
 * database type cache.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CefSharp;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Newtonsoft.Json;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.WebPageEditors {
    /// <summary>
    /// Provides a read-only REST API that emulates a Team Server model server
    /// </summary>
    internal class ModelServer {
        /// <summary>
        /// Unlike the scheme handler's prefix, this one has a leading slash and no trailing slash.
        /// </summary>
        private const string API_PREFIX = "/api/v1/wc/workingCopyId";

        private readonly FormBase openUnit;
        public ModelServer(FormBase openUnit) {
            this.openUnit = openUnit;
        }

        [UsedImplicitly]
        public void ApiUrlRequest(string url, IJavascriptCallback successCallback, IJavascriptCallback errorCallback) {
            if (!url.StartsWith(API_PREFIX)) {
                errorCallback.ExecuteAsync($"Invalid URL, expected it to start with {API_PREFIX}");
                return;
            }

            var project = openUnit.GetProject();

            var restPath = url.Substring(API_PREFIX.Length);
            // RemoveEmptyEntries makes doubled or trailing slashes harmless, so "/units/" still
            // counts as one part.
            var parts = restPath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            switch (parts.Length) {
                case 0:
                    successCallback.ExecuteAsync(WorkingCopyApi.GetWorkingCopyJson(project));
                    return;
                case 1 when parts[0] == "units":
                    successCallback.ExecuteAsync(ToJson(project.GetAllStorageObjects<IStorageUnit>(), true));
                    return;
                case 2 when parts[0] == "units":
                    var unitId = parts[1];
                    var unit = project.GetAllStorageObjects<IStorageUnit>().FirstOrDefault(su => su.ID.ToLowerString() == unitId.ToLowerInvariant());
                    if (unit == null) {
                        errorCallback.ExecuteAsync($"No unit with id {unitId}");
                        return;
                    }

                    successCallback.ExecuteAsync(ToJson(unit, false));
                    return;
            }

            errorCallback.ExecuteAsync($"Unimplemented API resource: {restPath}");
        }

        private static string ToJson(IStorageUnit unit, bool onlyPublic) {
            var stringWriter = new StringWriter();
            using (var jsonWriter = new JsonTextWriter(stringWriter)) {
                unit.WriteSdkObject(Database.TypeCache, jsonWriter, onlyPublic);
            }
            // The StringWriter is read only after the using block, once the JSON writer has been
            // disposed and has flushed its output.
            return stringWriter.ToString();
        }

        private static string ToJson(IEnumerable<IStorageUnit> units, bool onlyPublic) {
            var stringWriter = new StringWriter();
            using (var jsonWriter = new JsonTextWriter(stringWriter)) {
                jsonWriter.WriteStartArray();
                foreach (var unit in units) {
                    unit.WriteSdkObject(Database.TypeCache, jsonWriter, onlyPublic);
                }
                jsonWriter.WriteEndArray();
            }
            return stringWriter.ToString();
        }
    }
}
