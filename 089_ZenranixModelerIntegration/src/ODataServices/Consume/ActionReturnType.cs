/*
 * Wraps an action's return-type element and marks unmapped or Binary types as unsupported return
 * types. Every other mapped type counts as supported.
 */
using System.Text.Json;
using Zenranix.Modeler.Integration.DataContract.Schema;

namespace Zenranix.Modeler.Integration.ODataServices.Consume;

using JsonElement = System.Text.Json.JsonElement;

public class ActionReturnType : ActionInputOutput
{
    private ActionReturnType(JsonElement element) : base(element)
    {
    }

    public static ActionReturnType? Create(JsonElement? element)
    {
        // A missing element gives no return type rather than an unsupported one.
        return element is null ? null : new ActionReturnType(element.Value);
    }

    public PlatformSupport PlatformSupport => ZenranixType switch
    {
        null or "Binary" => PlatformSupport.Create(Reason.ReturnTypeNotSupported),
        _ => PlatformSupport.Supported(),
    };
}
