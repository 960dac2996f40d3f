/*
 * Builds an in-memory JSON security report and writes it as UTF-8 to a file stream. It also
 * defines the entry classes that feed the report and two analytics events. The constructor
 * attaches three arrays to one root object. Each Add overload turns one entry into a JsonObject
 * and appends it to the matching array, so entries pile up until Write serializes the whole tree
 * in one pass. The export event always reports "xlsx" as its format, whichever IExportFormat
 * produced the file.
 */
using System.Text;
using Zenranix.Modeler.Analytics.Events;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Zenranix.Modeler.WebUI.SecurityOverview;

public class JsonExportFormat : IExportFormat
{
    /// <summary>
    /// The arrays are attached to this object by reference, so every later Add shows up when
    /// rootObject is serialized.
    /// </summary>
    public readonly JsonObject rootObject = new();
    private readonly JsonArray userRolesArray = new();
    private readonly JsonArray entityAccessArray = new();
    private readonly JsonArray documentAccessArray = new();

    public JsonExportFormat()
    {
        // JsonObject keeps insertion order, so the output lists entityAccess, then documentAccess,
        // then userRoles.
        rootObject["entityAccess"] = entityAccessArray;
        rootObject["documentAccess"] = documentAccessArray;
        rootObject["userRoles"] = userRolesArray;
    }

    public void Dispose()
    {
        // No resources are held, so disposing only suppresses finalization and the JSON tree stays
        // usable.
        GC.SuppressFinalize(this);
    }

    public void Write(FileStream stream)
    {
        // GetBytes returns only the encoded text; the byte-order-mark flag affects GetPreamble,
        // which is not written here.
        var data = new UTF8Encoding(true).GetBytes(rootObject.ToString());
        // Writes at the stream's current position and leaves flushing and closing to the caller
        // that owns the stream.
        stream.Write(data, 0, data.Length);
    }

    public void Add(ModuleRoleExportEntry data)
    {
        // Each ModuleRoles tuple is (module, module role), so ("M", "User") becomes
        // {"module":"M","moduleRole":"User"}; ToArray enumerates the caller's possibly lazy
        // sequence right here.
        var node = new JsonObject {
            ["userRole"] = data.UserRole,
            ["isAnonymousRole"] = data.IsAnonymousRole,
            ["isAdministratorRole"] = data.IsAdminRole,
            ["moduleRoles"] = new JsonArray(
                data.ModuleRoles.Select((mr) => (JsonNode)new JsonObject { ["module"] = mr.Item1, ["moduleRole"] = mr.Item2 }).ToArray()
                )
        };
        userRolesArray.Add(node);
    }
    public void Add(DocumentExportEntry data)
    {
        // UserRoles tuples are read as (name, anonymous flag, administrator flag), and the spread
        // collection expression enumerates them immediately.
        var node = new JsonObject
        {
            ["module"] = data.Module,
            ["document"] = data.DocumentName,
            ["documentType"] = data.DocumentType,
            ["userRoles"] = new JsonArray([.. data.UserRoles.Select((u) => (JsonNode)new JsonObject { ["name"] = u.Item1, ["isAnonymousRole"] = u.Item2, ["isAdministratorRole"] = u.Item3 })])
        };
        documentAccessArray.Add(node);
    }
    public void Add(EntityExportEntry data)
    {
        // In XPath, "\n" characters are removed, so "[a]\n[b]" becomes "[a][b]". A "\r" is kept. A
        // null XPath or caption becomes an empty string.
        var node = new JsonObject {
            ["userRole"] = new JsonObject {
                ["name"] = data.UserRole,
                ["isAnonymousRole"] = data.IsAnonymousRole,
                ["isAdministratorRole"] = data.IsAdminRole
            },
            ["module"] = data.Module,
            ["entity"] = data.Entity,
            ["XPath"] = data.XPath?.Replace("\n", "") ?? "",
            ["XPathCaption"] = data.XPathCaption ?? "",
            ["canCreate"] = data.CanCreate,
            ["canDelete"] = data.CanDelete,
            ["members"] = new JsonArray([.. data.Members.Select((m) => (JsonNode)new JsonObject
                {
                    // Access arrives as an already localized label; nothing here maps it.
                    ["name"] = m.MemberName,
                    ["kind"] = m.Kind,
                    ["type"] = m.Type,
                    ["access"] = m.Access
                })])
        };
        entityAccessArray.Add(node);
    }
}

public class ModuleRoleExportEntry
{
    public required string UserRole { get; init; }
    /// <summary>
    /// Item1 is the module name and Item2 the module role name.
    /// </summary>
    public required IEnumerable<(string, string)> ModuleRoles { get; init; }
    public required bool IsAnonymousRole { get; init; }
    public required bool IsAdminRole { get; init; }
}

public class DocumentExportEntry
{
    public required string DocumentType { get; init; }
    public required IEnumerable<(string, bool, bool)> UserRoles { get; init; }
    public required string Module { get; init; }
    public required string DocumentName { get; init; }

}

public class EntityExportEntry
{
    public required string UserRole { get; init; }
    public required string Module { get; init; }
    public required string Entity { get; init; }
    /// <summary>
    /// May be null; JsonExportFormat writes null as an empty string.
    /// </summary>
    public required string? XPath { get; init; }
    public required bool CanCreate { get; init; }
    public required bool CanDelete { get; init; }
    public required string XPathCaption { get; init; }
    public required bool IsAnonymousRole { get; init; }
    public required bool IsAdminRole { get; init; }
    /// <summary>
    /// May be a lazy query; it is enumerated once, inside Add.
    /// </summary>
    public required IEnumerable<MemberExportEntry> Members { get; init; }
}

public class MemberExportEntry
{
    public required string MemberName { get; init; }
    public required string Kind { get; init; }
    public required string Type { get; init; }
    public required string Access { get; init; }
}

public class SecurityOverviewShownEvent : IAnalyticsEvent
{
    public string EventType => "SECURITY_OVERVIEW_SHOWN";
    public Dictionary<string, string> ToDictionary()
    {
        // The shown event carries no properties.
        return [];
    }
}

public class SecurityOverviewExportedEvent : IAnalyticsEvent
{
    public string EventType => "SECURITY_OVERVIEW_EXPORTED";

    public Dictionary<string, string> ToDictionary()
    {
        // The format is fixed to "xlsx" regardless of the IExportFormat actually used.
        return new()
        {
            { "export_format", "xlsx" }
        };
    }
}
