/*
 * Serves the working-copy HTTP API under Prefix for the open project. It returns JSON for
 * working-copy metadata, SDK-serialised units and their dependency sets, delta results and file
 * listings, and raw bytes for blob properties and project files. Handle strips the prefix, takes
 * the first segment as the working copy id, and dispatches on how many segments follow it. Units
 * are found through GetMergingOrProjectDocument, which asks the merging documents manager first
 * when the unit is the working copy itself. Dependency sets come from the first collector whose
 * Type matches the unit, and file reads are confined to the project directory by
 * IsInsideDirectory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using GlobExpressions;
using MimeTypes;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Json;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Status;
using Zenranix.Modeler.WebEditors.Common;
using Zenranix.Modeler.WebServer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ApiUtil = Zenranix.Modeler.WebUI.Gui.WebPageEditors.ApiUtil;

namespace Zenranix.Modeler.WebEditors.ModelServer
{
    [Service]
    public class ModelServerWebHandler : IModelerWebServerHandler
    {
        private readonly IProjectManager projectManager;
        private readonly IFileSystem fileSystem;
        private readonly IEnumerable<ISdkDependencyCollector> dependencyCollectors;
        private readonly IMergingDocumentsManager mergingDocumentsManager;
        private readonly SdkWriter sdkWriter;
        private readonly DeltaProcessor deltaProcessor;

        /// <summary>
        /// The type cache from Database is read once and shared by the SDK writer and the delta
        /// processor; renameHandlers reach only the delta processor and are not kept in a field.
        /// </summary>
        public ModelServerWebHandler(
            IProjectManager projectManager, IFileSystem fileSystem, IEnumerable<ISdkRenameHandler> renameHandlers,
            IEnumerable<ISdkDependencyCollector> dependencyCollectors,
            IMergingDocumentsManager mergingDocumentsManager)
        {
            this.projectManager = projectManager;
            this.fileSystem = fileSystem;
            this.dependencyCollectors = dependencyCollectors;
            this.mergingDocumentsManager = mergingDocumentsManager;
            var typeCache = Database.TypeCache;
            this.sdkWriter = new SdkWriter(typeCache);
            this.deltaProcessor = new DeltaProcessor(typeCache, projectManager, renameHandlers);
        }

        public string Prefix { get { return "/api/v1/wc"; } }

        /// <summary>
        /// All work happens synchronously inside Handle and an already completed task is returned;
        /// the cancellation token is not consulted.
        /// </summary>
        public System.Threading.Tasks.Task HandleAsync(HttpListenerRequest request, HttpListenerResponse response, System.Threading.CancellationToken ct = default)
        {
            Handle(request, response);
            return System.Threading.Tasks.Task.CompletedTask;
        }

        public void Handle(HttpListenerRequest request, HttpListenerResponse response)
        {
            response.ContentType = "application/json";
            // Drops as many leading characters as Prefix has, so '/api/v1/wc/abc/units' becomes
            // '/abc/units'; the path is expected to begin with Prefix.
            var relativePath = request.Url.AbsolutePath.Substring(Prefix.Length);

            var project = projectManager.Project;
            // Every route needs an open project; without one the reply is 503 with no body.
            if (project == null)
            {
                response.StatusCode = 503;
                return;
            }

            // Only POST requests will have a entity body in them, or we'll have a request without body
            JObject entityBody = null;
            // This is for testing only as the modeler always sends json as it's Content-Type
            if (request.HasEntityBody && request.ContentType == "application/json")
            {
                // The body is read only here; when it isn't JSON, entityBody stays null and a
                // deltas request falls through to the 501 reply at the end.
                entityBody = JObject.Load(new JsonTextReader(new StreamReader(request.InputStream)));
            }

            // Empty entries are dropped, so doubled or trailing slashes add no segments:
            // '/abc/units' gives firstPathPart 'abc' and pathParts ['units'].
            var pathPartList = relativePath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            var firstPathPart = pathPartList.FirstOrDefault();
            var pathParts = pathPartList.Skip(1).ToArray();

            // Dispatch on the number of segments after the working copy id; cases that don't match
            // break out to the files/raw-files check below.
            switch (pathParts.Length)
            {
                case 0:
                    // Disposing the writer also closes the response output stream, which ends the
                    // response; every branch that writes a body relies on this.
                    using (var writer = new StreamWriter(response.OutputStream)) { writer.Write(WorkingCopyApi.GetWorkingCopyJson(project, firstPathPart)); }
                    return;

                case 1:
                    switch (pathParts[0])
                    {
                        case "units":
                            // Headers and status must be set before any body bytes, because they
                            // go out with the first write.
                            response.AddHeader("last-event-id", "-1");
                            // Treats the working copy id as a unit id; if that unit or a matching
                            // collector is missing, every project unit comes back marked
                            // public-only.
                            var unitsAndDependencies = GetUnitAndDependencies(project, firstPathPart);
                            using (var writer = new StreamWriter(response.OutputStream))
                            {
                                writer.Write(sdkWriter.Write(unitsAndDependencies));
                            }
                            return;

                        case "deltas" when entityBody != null:
                            var processResult = deltaProcessor.Process(entityBody);
                            using (var writer = new StreamWriter(response.OutputStream))
                            {
                                if (processResult.Successful)
                                {
                                    writer.Write(processResult.Value);
                                }
                                else
                                {
                                    // The status is set before the error text is written so it is
                                    // sent with the headers.
                                    response.StatusCode = 400;
                                    writer.Write(processResult.ErrorMessage);
                                }
                            }
                            return;

                        case "files":
                            var format = request.QueryString.Get("format");
                            // Only format=json is served; any other value, including a missing
                            // one, gets 418 with a message naming it.
                            if (format != "json")
                            {
                                response.StatusCode = 418;
                                using (var writer = new StreamWriter(response.OutputStream))
                                    writer.Write($"Unsupported format: {format}");
                                return;
                            }

                            IEnumerable<string> ExpandPattern(string pattern)
                            {
                                var startIndex = pattern.IndexOf('{');
                                if (startIndex == -1)
                                    return ObjectUtil.Singleton(pattern);
                                var endIndex = pattern.IndexOf('}', startIndex);
                                if (endIndex == -1)
                                    return ObjectUtil.Singleton(pattern);
                                return pattern.Substring(startIndex + 1, endIndex - startIndex - 1)
                                    .Split(',')
                                    .Select(part => pattern.Substring(0, startIndex) + part + pattern.Substring(endIndex + 1))
                                    .SelectMany(ExpandPattern);
                            }

                            var patterns = ExpandPattern(request.QueryString.Get("filter"));
                            // Each expanded pattern is globbed under the project directory and
                            // backslashes become forward slashes; nothing removes duplicates, so a
                            // file matched by two patterns is listed twice.
                            var files = patterns
                                .SelectMany(pattern => Glob.Files(project.ProjectDir, pattern))
                                .Select(path => path.Replace("\\", "/"))
                                .ToArray();
                            using (var writer = new StreamWriter(response.OutputStream))
                            {
                                writer.Write(ApiUtil.SerializeObject(files));
                            }
                            return;
                    }
                    break;

                case 2:
                    // Only units/<uuid> is handled here; other two-segment paths break out, which
                    // lets files/<name> reach the file handler.
                    if (pathParts[0] != "units") { break; }
                    var uuidString = pathParts[1];
                    // The merging manager is consulted only when the requested unit id equals the
                    // working copy id.
                    var document = GetMergingOrProjectDocument(project, uuidString, uuidString == firstPathPart);
                    if (document == null)
                    {
                        response.StatusCode = 404;
                        // Simplified body, because we don't have a working copy id
                        using (var writer = new StreamWriter(response.OutputStream)) writer.Write($"No unit with id {uuidString}");
                        return;
                    }
                    response.AddHeader("last-event-id", "-1");
                    using (var writer = new StreamWriter(response.OutputStream))
                    {
                        // interface=true passes true to the writer; any other value or no value
                        // passes false.
                        writer.Write(sdkWriter.Write(document, request.QueryString["interface"] == "true"));
                    }
                    return;

                // Route shape units/<unitId>/blobs/<objectId>/<property>; ids are compared
                // lower-cased against ToLowerString of each ID.
                case 5:
                    if (pathParts[0] != "units" || pathParts[2] != "blobs") { break; }
                    // The project's storage units are searched first, and the system module only
                    // when none of them matches.
                    var storageUnit = project.GetAllStorageObjects<IStorageUnit>()
                        .FirstOrDefault(su => su.ID.ToLowerString() == pathParts[1].ToLowerInvariant()) ??
                        project.GetSystemModule().GetAllStorageObjects<IStorageUnit>()
                        .FirstOrDefault(su => su.ID.ToLowerString() == pathParts[1].ToLowerInvariant());
                    var storageObject = storageUnit?.GetAllStorageObjects<IStorageObject>()
                        .FirstOrDefault(obj => obj.ID.ToLowerString() == pathParts[3].ToLowerInvariant());
                    if (storageObject == null)
                    {
                        response.StatusCode = 404;
                        return;
                    }

                    var property = pathParts[4].ToLowerInvariant();
                    // The property name is matched case-insensitively among the primitive
                    // properties the type cache lists for the Load moment.
                    var cachedProperty = Storage.Database.TypeCache
                        .FindCachedType(storageObject.GetType())
                        .GetProperties(StoragePropertyType.Primitives, StorageMoment.Load, true)
                        .FirstOrDefault(cachedProp => cachedProp.Property.Name.ToLowerInvariant() == property);
                    if (cachedProperty == null)
                    {
                        response.StatusCode = 404;
                        return;
                    }

                    // Only byte[] values are served; null or any other type gives 404, the same as
                    // a missing unit, object or property.
                    if (!(cachedProperty.Property.GetValue(storageObject) is byte[] value))
                    {
                        response.StatusCode = 404;
                        return;
                    }

                    // The content type is detected from the bytes themselves, and the bytes are
                    // written without a writer, so no text encoding applies.
                    response.ContentType = ApiUtil.DetectContentType(value);
                    response.OutputStream.Write(value, 0, value.Length);
                    return;
            }

            // Reached only by paths that matched no case above; pathParts has at least one entry
            // here because the zero case always returns. files/... and raw-files/... are served
            // alike, and anything else gets 501.
            if (new[] { "files", "raw-files" }.Contains(pathParts[0]))
            {
                HandleFilesRequest(response, project, pathParts);
                return;
            }

            // No result found
            response.StatusCode = 501;
            using (var writer = new StreamWriter(response.OutputStream)) writer.Write("Unimplemented API resource: " + relativePath);
        }

        /// <summary>
        /// Returns the set of units the SDK writer serialises, each paired with whether only its
        /// public part is included.
        /// </summary>
        private ISet<(IStorageUnit unit, bool onlyPublic)> GetUnitAndDependencies(IProject project, string unitId)
        {
            var unit = GetMergingOrProjectDocument(project, unitId, true);
            var dependencyCollector = dependencyCollectors.FirstOrDefault(c => c.Type.IsInstanceOfType(unit));

            if (unit == null || dependencyCollector == null)
            {
                return project.GetAllStorageObjects<IStorageUnit>()
                    .Select(u => (u, onlyPublic: true))
                    .ToSet();
            }

            return dependencyCollector.GetDependencies(unit);
        }

        /// <summary>
        /// Tries to get the document either from the project or from the merging unit.
        /// There are situations when we need to get a document from the merging unit, as these are
        /// versioned documents (i.e. they don't exist as independent units). These situations are:
        ///     - currently merging unit.
        ///     - units which are modified in currently merging unit.
        /// </summary>
        /// <param name="project">The project from where to obtain the document.</param>
        /// <param name="unitIDString">The unit ID of the document.</param>
        /// <param name="isCurrentUnit">If the current unit id matches the <paramref name="unitIDString"/>./></param>
        /// <returns>The obtained document.</returns>
        private IDocument GetMergingOrProjectDocument(IProject project, string unitIDString, bool isCurrentUnit)
        {
            // The id must be GUID text; Guid.Parse throws FormatException otherwise.
            Guid unitID = Guid.Parse(unitIDString);
            if (isCurrentUnit && mergingDocumentsManager.TryGetDocument(unitID, out IDocument document))
            {
                return document;
            }
            else
            {
                // Falls back to all project documents matched by exact ID, returning null when
                // none matches.
                return project.GetAllStorageObjects<IDocument>()
                    .FirstOrDefault(u => u.ID == unitID);
            }
        }

        /// <summary>
        /// Joins the segments after 'files' or 'raw-files' onto the project directory, so
        /// files/img/a.png reads &lt;ProjectDir&gt;/img/a.png. Any exception while checking or
        /// reading, such as a missing file, becomes a 404 with no body.
        /// </summary>
        private void HandleFilesRequest(HttpListenerResponse response, IProject project, IEnumerable<string> pathParts)
        {
            var relativePath = pathParts.Skip(1);
            var path = Path.Combine(ObjectUtil.Singleton(project.ProjectDir).Concat(relativePath).ToArray());
            try
            {
                if (!IsInsideDirectory(project.ProjectDir, path))
                {
                    response.StatusCode = 404;
                    return;
                }
                byte[] bytes = fileSystem.ReadAllBytes(path);
                // We for now just assume mimetype based on filename
                var fileName = Path.GetExtension(path);
                // fileName holds only the extension, such as '.png', which MimeTypeMap maps to a
                // media type.
                response.ContentType = MimeTypeMap.GetMimeType(fileName);
                response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            catch (Exception)
            {
                response.StatusCode = 404;
            }
        }

        /// <summary>
        /// Both paths are made absolute, which resolves '..' segments. The base gets exactly one
        /// trailing separator, so '/proj' doesn't accept '/proj2/x'. An empty base means the
        /// current directory, and the comparison ignores case. The base directory itself, having no
        /// trailing separator, counts as outside.
        /// </summary>
        private static bool IsInsideDirectory(string baseDir, string path)
        {
            var fullBase = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
        }
    }
}
