/*
 * Serves the web editors' model API under one URL prefix. It routes each request by its path
 * segments to handlers that query, read, create, delete and modify model units, list modules and
 * project files, and return file bytes, blobs and active problems. Reads turn storage objects into
 * JSON through a `WebEditorWriter`, which is given a `ModelDependency` that sets how much of each
 * unit is written, full or interface only. Writes go through one `ModelModificationHandler` made
 * at construction. That handler shares the database's type cache with every writer, query and
 * property lookup here.
 */
using System.Collections.Immutable;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using Glob = GlobExpressions.Glob;
using JsonNode = System.Text.Json.Nodes.JsonNode;
using MimeTypes;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.VersionControl.Status;
using Zenranix.Modeler.WebEditors.Common;
using Zenranix.Modeler.WebServer;
using ApiUtil = Zenranix.Modeler.WebUI.Gui.WebPageEditors.ApiUtil;

namespace Zenranix.Modeler.WebEditors.Model;

[Service]
public class ModelWebHandler(
    IProjectManager projectManager,
    IMergingDocumentsManager mergingDocumentsManager,
    IFileSystem fileSystem,
    IEnumerable<IWebEditorDependencyCollector> dependencyCollectors,
    IActiveProblemsManager activeProblemsManager,
    IDatabaseManager databaseManager,
    IEnumerable<IPostInsertHandler> postInsertHandlers,
    IStorageUI storageUI,
    IFileSystemUpdater fileSystemUpdater
) : BaseWebEditorWebHandler(projectManager, mergingDocumentsManager, fileSystem)
{
    /// <summary>
    /// Taken once from the database manager; every `WebEditorWriter`, `ModelQuery` and blob
    /// property lookup in this handler uses this same cache.
    /// </summary>
    private readonly ITypeCache typeCache = databaseManager.TypeCache;
    /// <summary>
    /// One instance per handler, built here rather than injected. Unit creation, deletion and
    /// batched operations all go through it, so it sees the same type cache and project manager as
    /// the read paths.
    /// </summary>
    private readonly ModelModificationHandler modificationHandler = new(databaseManager.TypeCache,
        mergingDocumentsManager, postInsertHandlers, storageUI, fileSystemUpdater, projectManager);

    public override string Prefix => "/model/";

    protected override Task HandleRequest(IProject project, WebEditorRequest request)
    {
        // List patterns are tried top to bottom. A segment that must be a GUID but does not parse
        // fails its `when` guard and drops to the final 404, e.g. `unit/by-id/abc`. `file` takes
        // any number of trailing segments, including none, which `GetFile` answers with 400. HTTP
        // methods are checked inside the handlers, not here.
        return request.Segments switch
        {
            ["query"] => Query(request, project),
            ["project-document", var sdkType] => GetProjectDocument(request, project, sdkType),
            ["units"] => HandleUnits(project, request),
            ["unit", "by-id", var id] when Guid.TryParse(id, out var unitId) => HandleUnitById(
                request, project, unitId),
            ["unit", "by-name", var sdkType, var qualifiedName] => GetUnitByName(request, project, sdkType,
                qualifiedName),
            ["for-unit", var id] when Guid.TryParse(id, out var forUnitId) => GetModelForUnit(forUnitId, project,
                request),
            ["modules"] => GetModules(project, request),
            ["files"] => GetFiles(project, request),
            ["file", ..] => GetFile(request.Segments.Skip(1).ToArray(), project, request),
            ["blob", var blobUnitId, var blobElementId, var propertyName] =>
                Guid.TryParse(blobUnitId, out var parsedUnitId) && Guid.TryParse(blobElementId, out var elementId)
                    ? GetBlob(parsedUnitId, elementId, propertyName, project, request)
                    : BaseModelerWebServerHandler.NotFound(request.WebResponse),
            ["problems", var unitIdString] =>
                Guid.TryParse(unitIdString, out var unitId2)
                    ? GetProblems(unitId2, project, request)
                    : BaseModelerWebServerHandler.NotFound(request.WebResponse),
            ["operations"] => HandleOperations(project, request),
            _ => BaseModelerWebServerHandler.NotFound(request.WebResponse),
        };
    }

    private Task Query(WebEditorRequest request, IProject project)
    {
        // Only a POST whose body parses to a JSON object is accepted. A JSON array, an empty body
        // or any other method gets 400.
        if (request.HttpMethod != "POST" || request.GetBodyAsJson() is not JsonObject queryObject)
        {
            return BaseModelerWebServerHandler.BadRequest(request.WebResponse);
        }

        var queryResult = new ModelQuery(typeCache).QueryModel(queryObject, project);
        var writer = new WebEditorWriter(typeCache);

        request.WriteJson(jsonWriter =>
        {
            jsonWriter.WriteStartObject();

            // The result maps each key to a list of document objects, so the response has the
            // shape `{ key: [object, ...], ... }`.
            foreach (var (key, value) in queryResult)
            {
                jsonWriter.WritePropertyName(key);
                jsonWriter.WriteStartArray();

                foreach (var documentObject in value)
                {
                    // Each object is written with a full dependency on the document that owns it,
                    // not on the object alone. Its output is therefore shaped by its enclosing
                    // document.
                    writer.WriteObject
                    (
                        documentObject, 
                        ModelDependency.Full(documentObject.GetDocument()), 
                        jsonWriter
                    );
                }
                jsonWriter.WriteEndArray();
            }

            jsonWriter.WriteEndObject();
        });

        return Task.CompletedTask;
    }

    private Task GetProjectDocument(WebEditorRequest request, IProject project, string sdkType)
    {
        // Picks the first project document whose SDK name equals the segment. If none matches, the
        // null goes on to `RespondWithUnit`, which answers 404.
        ProjectDocument? projectDocumentWithSdkType = project.ProjectDocuments.FirstOrDefault
            (
                doc => doc.GetSdkName(typeCache) == sdkType
            );

        return RespondWithUnit(request, projectDocumentWithSdkType);
    }

    private Task HandleUnits(IProject project, WebEditorRequest request)
    {
        return request.HttpMethod switch
        {
            "POST" => CreateUnit(project, request),
            "GET" => GetUnits(project, request),
            _ => BaseModelerWebServerHandler.BadRequest(request.WebResponse),
        };
    }

    private Task CreateUnit(IProject project, WebEditorRequest request)
    {
        // Needs a `containerId` that parses as a GUID and a `unitJson` object. The new unit is
        // echoed back through `RespondWithUnit`, so the `interface` query flag applies and a null
        // result becomes 404.
        if (request.GetBodyAsJson() is { } json
            && JsonNodeUtils.TryParseGuid(json["containerId"], out var containerId)
            && json["unitJson"] is JsonObject unitJson)
        {
            var unit = modificationHandler.CreateUnit(project, containerId, unitJson);
            return RespondWithUnit(request, unit);
        }
        
        return BaseModelerWebServerHandler.BadRequest(request.WebResponse);
    }

    private Task GetUnits(IProject project, WebEditorRequest request)
    {
        // Status and content type are set here because this method writes straight to the output
        // stream instead of using `WriteJson`.
        request.WebResponse.StatusCode = 200;
        request.WebResponse.ContentType = "application/json";

        var moduleName = request.WebRequest.QueryString.Get("moduleName");
        var documentType = request.WebRequest.QueryString.Get("documentType");

        // Both filters are optional and combine as AND. They are applied lazily while the array is
        // being written.
        var objects = project.GetAllStorageObjects<IStorageUnit>();
        if (moduleName is { })
        {
            // A unit whose module is not an `IFolder` gets a null name and never matches a given
            // `moduleName`.
            objects = objects.Where(u => (u.GetModule() as IFolder)?.Name == moduleName);
        }

        if (documentType is { })
        {
            // The type is matched by the `ModelClassAttribute` SDK name, or by the CLR type name
            // when the attribute is absent. This is the same rule `WriteDocumentInfo` uses for
            // `$Type`.
            objects = objects.Where(u => (u.GetType().GetCustomAttribute<ModelClassAttribute>()?.SdkName 
                ?? u.GetType().Name) == documentType);
        }

        var writer = new WebEditorWriter(typeCache);
        // Disposing the `Utf8JsonWriter` at the end of the method flushes whatever it still
        // buffers to the response stream.
        using var jsonTextWriter = new Utf8JsonWriter(request.WebResponse.OutputStream);
        jsonTextWriter.WriteStartArray();
        foreach (var obj in objects)
        {
            writer.WriteObject(obj, ModelDependency.Full(obj), jsonTextWriter);
        }
        jsonTextWriter.WriteEndArray();
        return Task.CompletedTask;
    }

    private Task HandleUnitById(WebEditorRequest request, IProject project, Guid unitId)
    {
        return request.HttpMethod switch
        {
            "DELETE" => DeleteUnitById(request, project, unitId),
            "GET" => GetUnitById(request, project, unitId),
            _ => BaseModelerWebServerHandler.BadRequest(request.WebResponse),
        };
    }

    private Task DeleteUnitById(WebEditorRequest request, IProject project, Guid unitId)
    {
        // Passes `true` for the flag that `GetUnitById` takes from `isMainUnit`, so deletion
        // always resolves the unit that way.
        var unit = GetMergingOrStorageUnit(project, unitId, true);
        if (unit == null)
        {
            return BaseModelerWebServerHandler.NotFound(request.WebResponse);
        }

        // Nothing is written to the response after a successful delete.
        modificationHandler.DeleteUnit(project, unit);
        return Task.CompletedTask;
    }

    private Task GetUnitById(WebEditorRequest request, IProject project, Guid unitId)
    {
        // Only the presence of the `isMainUnit` parameter matters; any value, even an empty one,
        // turns it on.
        var useMainUnit = request.WebRequest.QueryString.Get("isMainUnit") is not null;
        var unit = GetMergingOrStorageUnit(project, unitId, useMainUnit);

        return RespondWithUnit(request, unit);
    }

    private Task GetUnitByName(WebEditorRequest request, IProject project, string sdkType, string qualifiedName)
    {
        IStorageUnit? FindUnitInProject()
        {
            // A name with one component, e.g. `Shop`, means the module itself or a module-level
            // document. `Shop.Orders.Order` means a document matched on its whole qualified name.
            var components = qualifiedName.Split('.');
            var module = IdentifierUtil.Resolve(ModuleIdentifier.FromString(components[0]), project);
            if (module == null)
            {
                return null;
            }

            if (components.Length == 1)
            {
                // For a bare module name the module is returned if its own SDK name matches.
                // Otherwise the result is the first `ModuleDocument` of that SDK type that is not
                // an `INamedDocument`.
                return module.GetSdkName(typeCache) == sdkType
                    ? module
                    : module.GetAllStorageObjects<ModuleDocument>().FirstOrDefault(doc =>
                            doc is not INamedDocument && doc.GetSdkName(typeCache) == sdkType
                    );
            }

            // Searches every document in the module recursively; both the full qualified name and
            // the SDK type must match.
            return module.GetDocuments(recursive: true)
                .FirstOrDefault(
                    u => u.Identifier.FullName == qualifiedName &&
                         u.GetSdkName(typeCache) == sdkType
                );
        }

        var unit = FindUnitInProject();

        return RespondWithUnit(request, unit);
    }

    private Task RespondWithUnit(WebEditorRequest request, IStorageUnit? unit)
    {
        if (unit == null)
        {
            return BaseModelerWebServerHandler.NotFound(request.WebResponse);
        }

        // The `interface` flag only needs to be present. It switches output from the full model to
        // `ModelDependency.Interface(unit)`.
        var interfaceOnly = request.WebRequest.QueryString.Get("interface") is not null;
        request.WriteJson(jsonWriter =>
        {
            var writer = new WebEditorWriter(typeCache);
            writer.WriteObject(unit, interfaceOnly ? ModelDependency.Interface(unit) : ModelDependency.Full(unit), jsonWriter);
        });
        return Task.CompletedTask;
    }
    
    private Task GetModelForUnit(Guid unitId, IProject project, WebEditorRequest request)
    {
        // An unknown unit id gives an empty collection, so this endpoint answers `[]` rather than
        // 404.
        var unitAndDependencies = GetUnitAndDependencies(project, unitId);
        var writer = new WebEditorWriter(typeCache);
        request.WriteJson(jsonWriter =>
        {
            jsonWriter.WriteStartArray();
            foreach (var dependency in unitAndDependencies)
            {
                // Each dependency carries its own unit and its own scope, so the array can mix
                // fully written units with interface-only ones.
                writer.WriteObject(dependency.Unit, dependency, jsonWriter);
            }
            
            jsonWriter.WriteEndArray();
        });
        return Task.CompletedTask;
    }

    private ICollection<ModelDependency> GetUnitAndDependencies(IProject project, Guid unitId)
    {
        var unit = GetMergingOrProjectDocument(project, unitId, true);
        if (unit == null)
        {
            return Array.Empty<ModelDependency>();
        }

        // The first collector whose `Type` the unit is an instance of wins, so collector order
        // decides between overlapping base and derived types.
        var collector = dependencyCollectors.FirstOrDefault(c => c.Type.IsInstanceOfType(unit));
        return collector?.GetDependencies(unit, true) ?? GetDefaultDependencies(project, unit);
    }

    private static ICollection<ModelDependency> GetDefaultDependencies(IProject project, IStorageUnit unit)
    {
        // The fallback is the project's default dependencies with the requested unit appended last
        // as a full dependency.
        return ModelDependency.GetDefaultDependencies(project)
            .Concat(ObjectUtil.Singleton(ModelDependency.Full(unit)))
            .ToImmutableArray();
    }

    private static Task GetFiles(IProject project, WebEditorRequest request)
    {
        IEnumerable<string> ExpandPattern(string pattern)
        {
            var startIndex = pattern.IndexOf('{');

            if (startIndex == -1)
            {
                return ObjectUtil.Singleton(pattern);
            }

            var endIndex = pattern.IndexOf('}', startIndex);

            // A `{` without a later `}` is left as literal text in the single returned pattern.
            if (endIndex == -1)
            {
                return ObjectUtil.Singleton(pattern);
            }

            return pattern.Substring(startIndex + 1, endIndex - startIndex - 1).Split(',')
                          .Select(part => pattern[..startIndex] + part + pattern[(endIndex + 1)..])
                          .SelectMany(ExpandPattern);
        }

        var filter = request.WebRequest.QueryString.Get("filter");
        if (filter == null)
        {
            return BaseModelerWebServerHandler.BadRequest(request.WebResponse);
        }

        // Each expanded pattern is globbed against the project directory. Backslashes are turned
        // into `/` so clients get the same separators on every platform.
        var fileList = ExpandPattern(filter)
            .SelectMany(pattern => Glob.Files(project.ProjectDir, pattern))
            .Select(path => path.Replace("\\", "/")).ToArray();

        request.WriteJson(fileList);
        return Task.CompletedTask;
    }

    private Task GetFile(string[] segments, IProject project, WebEditorRequest request)
    {
        if (!segments.Any())
        {
            return BaseModelerWebServerHandler.BadRequest(request.WebResponse);
        }

        // A single segment is URL-unescaped and split on either separator, so `img%2Flogo.png`
        // becomes `img` and `logo.png`. Several segments are taken as they are.
        var path = Path.Combine([project.ProjectDir, ..(segments.Length == 1 ? PathUtil.PlatformIndependentSplit(Uri.UnescapeDataString(segments[0])) : segments)]);
        try
        {
            // The containment check runs before any read. A path outside the project directory
            // gets 404, the same answer as a missing file.
            if (!IsInsideDirectory(project.ProjectDir, path))
            {
                return BaseModelerWebServerHandler.NotFound(request.WebResponse);
            }

            var bytes = fileSystem.ReadAllBytes(path);
            var extension = Path.GetExtension(path);
            // The MIME type comes only from the file extension, not from the contents.
            request.Write(bytes, MimeTypeMap.GetMimeType(extension));
            return Task.CompletedTask;
        }
        catch
        {
            return BaseModelerWebServerHandler.NotFound(request.WebResponse);
        }
    }

    private static bool IsInsideDirectory(string baseDir, string path)
    {
        // An empty base directory stands for the current directory. Both sides are made absolute
        // so that `..` segments are resolved before the comparison.
        var fullBase = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
        var relative = PathUtil.GetRelativePath(fullBase, Path.GetFullPath(path));
        // Example: base `/p` and path `/p/../etc/x` resolve to the relative path `../etc/x`, which
        // is rejected. A name such as `..cache` passes because the checks require a separator
        // right after `..`. A rooted relative result, as with a different drive, is rejected too.
        return relative != ".."
               && !relative.StartsWith(".." + Path.DirectorySeparatorChar)
               && !relative.StartsWith(".." + Path.AltDirectorySeparatorChar)
               && !Path.IsPathRooted(relative);
    }

    private Task GetBlob(Guid unitId, Guid elementId, string propertyName, IProject project, WebEditorRequest request)
    {
        var useMainUnit = request.WebRequest.QueryString.Get("isMainUnit") is not null;
        // Resolves the element inside the unit; `isMainUnit` works as in `GetUnitById`.
        var obj = GetObject(project, unitId, elementId, useMainUnit);
        if (obj == null)
        {
            return BaseModelerWebServerHandler.NotFound(request.WebResponse);
        }

        // Looks only at primitive storage properties loaded at `StorageMoment.Load`. The name is
        // matched case-insensitively against the SDK name, or the CLR property name when there is
        // no attribute. A type missing from the cache yields null and so 404.
        var property = typeCache.FindCachedType(obj.GetType())
                         ?.GetProperties(StoragePropertyType.Primitives, StorageMoment.Load, true)
                         .FirstOrDefault(prop => StringUtil.EqualsIgnoreCase(prop.Attribute?.SdkName ?? prop.Property.Name, propertyName));

        if (property is null)
        {
            return BaseModelerWebServerHandler.NotFound(request.WebResponse);
        }

        // Properties that are not `byte[]`, are null or are empty all answer 404.
        if (property.Property.GetValue(obj) is not byte[] bytes || bytes.Length <= 0)
        {
            return BaseModelerWebServerHandler.NotFound(request.WebResponse);
        }

        // The content type is detected from the bytes themselves, since the stored property
        // carries no type.
        request.WebResponse.ContentType = ApiUtil.DetectContentType(bytes);
        request.WebResponse.OutputStream.Write(bytes, 0, bytes.Length);

        return Task.CompletedTask;
    }

    private Task GetProblems(Guid unitId, IProject project, WebEditorRequest request)
    {
        var unit = GetMergingOrProjectDocument(project, unitId, true);
        if (unit == null)
        {
            return BaseModelerWebServerHandler.NotFound(request.WebResponse);
        }

        // Each active problem is turned into a plain object by `ProblemsUtil.ProblemToObject`
        // before being written as a JSON array.
        var problems = activeProblemsManager.GetActiveProblemsForDocument(unit)
            .Select(ProblemsUtil.ProblemToObject).ToArray();

        request.WriteJson(problems);

        return Task.CompletedTask;
    }

    private Task HandleOperations(IProject project, WebEditorRequest request)
    {
        // The method and body checks come before any parsing, so a non-POST request or a missing
        // JSON body returns 400 without reading the body.
        if (request.HttpMethod != "POST" || !request.HasJsonBody)
        {
            return BaseModelerWebServerHandler.BadRequest(request.WebResponse);
        }

        // The whole request is validated before anything runs. It needs a GUID `contextId` and an
        // `operations` array holding only objects.
        if (request.GetBodyAsJson() is not { } json ||
            !JsonNodeUtils.TryParseGuid(json["contextId"], out var contextId) ||
            json["operations"] is not JsonArray array ||
            array.Any(v => v is not JsonObject))
        {
            return BaseModelerWebServerHandler.BadRequest(request.WebResponse);
        }

        // Every entry is translated before any is applied. One unknown `type` or missing field
        // returns 400 and none of the batch reaches the modification handler.
        var modifications = new List<ModelModification>();
        foreach (JsonObject entry in array.Cast<JsonObject>())
        {
            // A missing `type` casts to null and matches no case, ending in the 400 below.
            switch ((string)entry["type"]!)
            {
                case "createElement" when entry["element"] is JsonObject modification:
                    modifications.Add(new ModelModification.CreateElement(modification));
                    continue;
                case "removeElement" when entry["unitId"] is JsonValue unitId &&
                                          entry["elementId"] is JsonValue elementId:
                    modifications.Add(new ModelModification.RemoveElement(
                        unitId.GetValue<Guid>(), elementId.GetValue<Guid>()));
                    continue;
                case "insertElement" when entry["unitId"] is JsonValue unitId &&
                                          entry["targetId"] is JsonValue targetId &&
                                          entry["propertyName"] is JsonValue property &&
                                          entry["index"] is JsonValue index &&
                                          entry["elementId"] is JsonValue elementId:
                    modifications.Add(new ModelModification.InsertElement(
                        unitId.GetValue<Guid>(), targetId.GetValue<Guid>(), property.GetValue<string>(),
                        index.GetValue<int>(), elementId.GetValue<Guid>()));
                    continue;
                case "setProperty" when entry["unitId"] is JsonValue unitId &&
                                        entry["targetId"] is JsonValue targetId &&
                                        entry["propertyName"] is JsonValue property:
                    modifications.Add(new ModelModification.SetProperty(
                        unitId.GetValue<Guid>(), targetId.GetValue<Guid>(), property.GetValue<string>(),
                        entry["value"]));
                    continue;
            }

            return BaseModelerWebServerHandler.BadRequest(request.WebResponse);
        }

        // The batch is applied for `contextId` as one call. A false result gives 400 and success
        // gives 202 Accepted with no body.
        if (!modificationHandler.HandleModifications(project, contextId, modifications))
        {
            return BaseModelerWebServerHandler.BadRequest(request.WebResponse);
        }

        return BaseModelerWebServerHandler.Accepted(request.WebResponse);
    }

    private Task GetModules(IProject project, WebEditorRequest request)
    {
        request.WebResponse.StatusCode = 200;
        request.WebResponse.ContentType = "application/json";
        
        // Lists every module type except those from the app store.
        var localAndExtensionModules = project.GetModules(ModuleTypeFilter.All, AppStoreModuleFilter.NotFromAppStore);
        var writer = new WebEditorWriter(typeCache);
        using var jsonTextWriter = new Utf8JsonWriter(request.WebResponse.OutputStream);
        
        jsonTextWriter.WriteStartArray();
        foreach (var module in localAndExtensionModules)
        {
            WriteFolder(writer, module, jsonTextWriter);
        }
        jsonTextWriter.WriteEndArray();
        
        return Task.CompletedTask;
    }

    /// <summary>
    /// Writes one folder as an object and recurses into subfolders, so the JSON nests as deep as
    /// the folder tree. Documents get only a short summary instead of their full contents.
    /// </summary>
    private static void WriteFolder(WebEditorWriter writer, IFolder folder, Utf8JsonWriter jsonTextWriter)
    {
        jsonTextWriter.WriteStartObject();
        // `WriteObjectContents` writes properties into the object already opened above, so
        // `folders` and `documents` can be added beside them.
        writer.WriteObjectContents(folder, ModelDependency.Full(folder), jsonTextWriter);
        jsonTextWriter.WritePropertyName("folders");
        jsonTextWriter.WriteStartArray();
        folder.Folders.ForEach(subFolder => WriteFolder(writer, subFolder, jsonTextWriter));
        jsonTextWriter.WriteEndArray();
        jsonTextWriter.WritePropertyName("documents");
        jsonTextWriter.WriteStartArray();
        folder.GetDocuments().ForEach(document => WriteDocumentInfo(document, jsonTextWriter));
        jsonTextWriter.WriteEndArray();
        jsonTextWriter.WriteEndObject();
    }

    private static void WriteDocumentInfo(INamedDocument document, Utf8JsonWriter jsonTextWriter)
    {
        jsonTextWriter.WriteStartObject();
        jsonTextWriter.WriteString("$ID", document.ID);
        // Uses the same SDK-name-or-CLR-name rule as the `documentType` filter in `GetUnits`, so
        // clients can use these values to filter.
        jsonTextWriter.WriteString("$Type", document.GetType().GetCustomAttribute<ModelClassAttribute>()?.SdkName ?? document.GetType().Name);
        jsonTextWriter.WriteString("$QualifiedName", document.Identifier.FullName);
        jsonTextWriter.WriteString("name", document.Name);
        jsonTextWriter.WriteEndObject();
    }
}
