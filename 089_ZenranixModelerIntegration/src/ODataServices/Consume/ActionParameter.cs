/*
 * Wraps an action parameter that must carry a string "name", and reports whether its mapped type
 * is usable.
 */
using System.Text.Json;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Zenranix.Modeler.IntegrationOverview;

namespace Zenranix.Modeler.Integration.ODataServices.Consume;

using JsonElement = System.Text.Json.JsonElement;

public class ActionParameter : ActionInputOutput
{
    private ActionParameter(JsonElement element)
        : base(element)
    {
    }

    internal static ActionParameter? Create(JsonElement element)
    {
        // Elements without a name never become instances, so Name has a value on every object
        // built here.
        return GetName(element) == null ? null : new ActionParameter(element);
    }

    private static string? GetName(JsonElement element)
    {
        return element.GetPropertyOrDefault("name")?.GetStringOrDefault();
    }

    public string Name => GetName(Element);

    public string? Summary => Element.GetPropertyOrDefault("summary")?.GetStringOrDefault();

    /// <summary>
    /// An unmapped type (null) and Binary are both reported as unsupported parameter types.
    /// </summary>
    public PlatformSupport PlatformSupport => ZenranixType switch
    {
        null or "Binary" => PlatformSupport.Create(Reason.ParameterTypeNotSupported),
        _ => PlatformSupport.Supported(),
    };
}
