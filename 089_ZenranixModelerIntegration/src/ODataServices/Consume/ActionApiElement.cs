/*
 * Wraps one action from a JSON API description and exposes its name, identifier, texts,
 * parameters, return type and whether the platform supports it. Create builds an instance only
 * when a "name" string can be read. The constructor parses parameters and the return type once.
 * The string properties read the JSON again on each access. PlatformSupport combines the support
 * of the parameters and the return type into a list of reasons.
 */
using System.Text.Json;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Zenranix.Modeler.IntegrationOverview;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.ODataServices.Consume;

using JsonElement = System.Text.Json.JsonElement;

public class ActionApiElement
{
    private readonly JsonElement element;

    private ActionApiElement(JsonElement element)
    {
        this.element = element;
        // A missing or non-array "parameters" gives an empty list. Entries for which
        // ActionParameter.Create returns null are dropped.
        Parameters = element.GetPropertyOrDefault("parameters")?.EnumerateArrayOrDefault()
            ?.Select(ActionParameter.Create)
            .WhereNotNull().ToList() ?? new();
        ReturnType = ActionReturnType.Create(element.GetPropertyOrDefault("returnType"));
    }

    public static ActionApiElement? Create(JsonElement element)
    {
        return GetName(element) is not null ? new(element) : null;
    }

    private static string? GetName(JsonElement element)
    {
        return element.GetPropertyOrDefault("name")?.GetStringOrDefault();
    }

    public string? Name => GetName(element);
    /// <summary>
    /// Falls back to Name when the "fullyQualifiedName" lookup yields null, so Id is non-null
    /// whenever Name is.
    /// </summary>
    private string? FullyQualifiedName => element.GetPropertyOrDefault("fullyQualifiedName")?.GetStringOrDefault() ?? Name;
    public string? Id => FullyQualifiedName;
    public string? Summary => element.GetPropertyOrDefault("summary")?.GetStringOrDefault();
    public string? Description => element.GetPropertyOrDefault("description")?.GetStringOrDefault();

    public PlatformSupport PlatformSupport
    {
        get
        {
            var reasons = new List<Reason>();
            // Adds at most one reason, however many parameters are unsupported.
            if (Parameters.Any(p => !p.PlatformSupport.IsSupported))
                reasons.Add(Reason.ActionNotSupportedBecauseOfParameter);

            // A null ReturnType adds no reason. Only a return type that reports unsupported does.
            if (ReturnType is { PlatformSupport.IsSupported: false })
                reasons.Add(Reason.ActionNotSupportedBecauseOfReturnType);
            
            return PlatformSupport.Create(reasons);
        }
    }

    public IEnumerable<ActionParameter> Parameters { get; }
    public ActionReturnType? ReturnType { get; }
}
