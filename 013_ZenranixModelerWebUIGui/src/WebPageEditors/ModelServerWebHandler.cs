/*
 * Serves the working-copy REST API under a fixed prefix and answers each request from the project
 * that is open at the time. Handle strips the prefix, splits the rest into segments and routes by
 * segment count. The routes return the working-copy JSON, all units or one unit as SDK JSON, the
 * result of applying a JSON delta body, or the raw bytes of a byte-array property of an object
 * inside a unit. Any path not handled there goes to HandleFilesRequest when its first segment is
 * "files" or "raw-files", and otherwise gets 501. SdkWriter, DeltaProcessor and the blob lookup
 * all use the storage database's global type cache.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using MimeTypes;
using Zenranix.Modeler.WebUI.Gui.WebServer;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Zenranix.Modeler.Storage.Json;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.WebUI.Gui.WebPageEditors
{
    [Service]
    public class ModelServerWebHandler : IModelerWebServerHandler
    {
        public ModelServerWebHandler(IProjectManager projectManager, IFileSystem fileSystem, IWorkingCopyApi workingCopyApi)
        {
            this.projectManager = projectManager;
            this.fileSystem = fileSystem;
            this.workingCopyApi = workingCopyApi;

            // Both helpers get the same global type cache, and the blob route reads that cache
            // directly as well.
            var typeCache = Zenranix.Modeler.Storage.Database.TypeCache;
            sdkWriter = new SdkWriter(typeCache);
            deltaProcessor = new DeltaProcessor(typeCache, projectManager);
        }

        private readonly IProjectManager projectManager;
        private readonly IFileSystem fileSystem;
        private readonly IWorkingCopyApi workingCopyApi;
        private readonly SdkWriter sdkWriter;
        private readonly DeltaProcessor deltaProcessor;

        public string Prefix
        {
            get { return "/api/v1/wc/workingCopyId"; }
        }

        public void Handle(HttpListenerRequest request, HttpListenerResponse response)
        {
            response.ContentType = "application/json";

            // Only the part after the prefix is routed, for example
            // "/api/v1/wc/workingCopyId/units/abc" leaves "/units/abc".
            var path = request.Url.AbsolutePath.Substring(this.Prefix.Length);
            var project = projectManager.Project;

            // Every route needs a project, so with none open the reply is 503 with no body.
            if (project == null)
            {
                response.StatusCode = 503;
                return;
            }

            JObject requestJson = null;
            // The body is read only when the content type equals "application/json" exactly, and
            // otherwise requestJson stays null and the deltas route is not taken.
            if (request.HasEntityBody && request.ContentType == "application/json")
                requestJson = JObject.Load(new JsonTextReader(new StreamReader(request.InputStream)));

            // Empty entries are dropped, so leading, trailing or doubled slashes do not count:
            // "/units/abc/" gives ["units", "abc"].
            var pathParts = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            switch (pathParts.Length)
            {
                // With no segments after the prefix, the reply is the working-copy description.
                case 0:
                    using (var writer = new StreamWriter(response.OutputStream))
                        writer.Write(workingCopyApi.GetWorkingCopyJson(project));
                    return;
                    
                case 1:
                    if (pathParts[0] == "units")
                    {
                        // Headers must be added before the body is written, because the first
                        // write to the output stream sends them.
                        response.AddHeader("last-event-id", "-1");
                        using (var writer = new StreamWriter(response.OutputStream))
                            writer.Write(sdkWriter.Write(project.GetAllStorageObjects<IStorageUnit>(), true));
                        return;
                    }
                    else if (pathParts[0] == "deltas" && requestJson != null)
                    {
                        var result = deltaProcessor.Process(requestJson);
                        using (var writer = new StreamWriter(response.OutputStream))
                        {
                            if (result.Successful)
                                writer.Write(result.Value);
                            else
                            {
                                // The status is set before anything is written, because a write
                                // sends the headers and the status can't be changed after that.
                                response.StatusCode = 400;
                                writer.Write(result.ErrorMessage);
                            }
                        }
                        return;
                    }
                    break;

                case 2:
                    if (pathParts[0] == "units")
                    {
                        var unitId = pathParts[1];
                        // Ids are compared case-insensitively by lowercasing both sides, and the
                        // first match wins.
                        var unit = project.GetAllStorageObjects<IStorageUnit>().FirstOrDefault(su => su.ID.ToLowerString() == unitId.ToLowerInvariant());

                        if (unit == null)
                        {
                            response.StatusCode = 404;
                            using (var writer = new StreamWriter(response.OutputStream))
                                writer.Write("No unit with id " + unitId);
                        }
                        else
                        {
                            response.AddHeader("last-event-id", "-1");
                            using (var writer = new StreamWriter(response.OutputStream))
                                writer.Write(sdkWriter.Write(unit, request.QueryString["interface"] == "true"));
                        }
                        return;
                    }

                    break;

                case 5:
                    // Expects units/{unitId}/blobs/{objectId}/{property}. Other five-segment paths
                    // fall through to the files check.
                    if (pathParts[0] == "units" && pathParts[2] == "blobs")
                    {
                        var unit = project.GetAllStorageObjects<IStorageUnit>().FirstOrDefault(su => su.ID.ToLowerString() == pathParts[1].ToLowerInvariant());
                        // A missing unit leaves o null through the null-conditional, so an unknown
                        // unit and an unknown object both give 404.
                        var o = unit?.GetAllStorageObjects<IStorageObject>().FirstOrDefault(obj => obj.ID.ToLowerString() == pathParts[3].ToLowerInvariant());
                        if (o == null)
                        {
                            response.StatusCode = 404;
                            return;
                        }

                        var propertyName = pathParts[4].ToLowerInvariant();

                        var cachedType = Zenranix.Modeler.Storage.Database.TypeCache.FindCachedType(o.GetType());
                        // Only primitive properties loaded at StorageMoment.Load are searched, and
                        // the name is matched case-insensitively against the lowercased last
                        // segment.
                        var cachedProperty = cachedType.GetProperties(StoragePropertyType.Primitives, StorageMoment.Load, true).FirstOrDefault(cachedProp => cachedProp.Property.Name.ToLowerInvariant() == propertyName);
                        if (cachedProperty == null)
                        {
                            response.StatusCode = 404;
                            return;
                        }
                        
                        // The "as" cast yields null for both a null value and a non-byte-array
                        // value, so both give 404.
                        var bytes = cachedProperty.Property.GetValue(o) as byte[];
                        if (bytes == null)
                        {
                            response.StatusCode = 404;
                            return;
                        }

                        // The URL carries no file extension, so the content type is detected from
                        // the bytes themselves.
                        response.ContentType = ApiUtil.DetectContentType(bytes);
                        response.OutputStream.Write(bytes, 0, bytes.Length);
                        return;
                    }
                    break;
            }

            // Any segment count not answered above ends up here, so file paths of any depth reach
            // this check. pathParts[0] exists because the empty path already returned.
            if (pathParts[0] == "files" || pathParts[0] == "raw-files")
                HandleFilesRequest(response, project, pathParts);
            else
            {
                response.StatusCode = 501;
                using (var writer = new StreamWriter(response.OutputStream))
                    writer.Write("Unimplemented API resource: " + path);
            }
        }

        /// <summary>
        /// Maps the segments after "files" or "raw-files" onto the project directory and writes
        /// that file's bytes with a content type taken from its extension. Any failure becomes 404
        /// with no body.
        /// </summary>
        private void HandleFilesRequest(HttpListenerResponse response, IProject project, IEnumerable<string> pathParts)
        {
            var filePathParts = pathParts.Skip(1);

            try
            {
                // An empty or null project directory falls back to the process's current
                // directory.
                var baseDir = Path.GetFullPath(string.IsNullOrEmpty(project.ProjectDir) ? "." : project.ProjectDir);
                // Example: baseDir "C:\proj" and segments ["files", "theme", "a.css"] give
                // "C:\proj\theme\a.css". GetFullPath resolves ".." before the containment check.
                var filePath = Path.GetFullPath(Path.Combine(new[] { baseDir }.Concat(filePathParts).ToArray()));
                // ["files", "..", "x"] resolves to "C:\x" and is rejected. With no segments after
                // "files", the path is baseDir itself, which lacks the trailing separator and is
                // also rejected.
                if (!IsWithinDirectory(filePath, baseDir))
                {
                    response.StatusCode = 404;
                    return;
                }

                var contents = fileSystem.ReadAllBytes(filePath);
                var extension = Path.GetExtension(filePath);
                response.ContentType = MimeTypeMap.GetMimeType(extension);
                response.OutputStream.Write(contents, 0, contents.Length);
            }
            catch (Exception)
            {
                response.StatusCode = 404;
            }
        }

        private static bool IsWithinDirectory(string fullPath, string fullBaseDir)
        {
            // The separator is appended so that a sibling such as "C:\proj2" does not pass as a
            // path inside "C:\proj" through a bare prefix match.
            var prefix = fullBaseDir.EndsWith(Path.DirectorySeparatorChar.ToString()) ? fullBaseDir : fullBaseDir + Path.DirectorySeparatorChar;
            return fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase);
        }
    }
}
