using System;
using System.Collections.Immutable;
using System.Text.Json.Nodes;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.WebEditors;

/// <summary>
/// Reads the values that the web editors send in their messages: ids as GUID strings, lists of
/// them, and locations as {"x", "y"} objects. Each method returns false when the node is missing
/// or not of that shape.
/// </summary>
public static class JsonNodeUtils
{
    public static bool TryParseGuid(this JsonNode? node, out Guid guid)
    {
        guid = Guid.Empty;
        return node is JsonValue value
            && value.TryGetValue<string>(out var text)
            && Guid.TryParse(text, out guid);
    }

    /// <summary>
    /// Every element must be a GUID string; one that is not makes the whole list fail.
    /// </summary>
    public static bool TryParseGuids(JsonNode? node, out ImmutableArray<Guid> guids)
    {
        guids = ImmutableArray<Guid>.Empty;
        if (node is not JsonArray array)
        {
            return false;
        }

        var builder = ImmutableArray.CreateBuilder<Guid>(array.Count);
        foreach (var element in array)
        {
            if (!TryParseGuid(element, out var guid))
            {
                return false;
            }
            builder.Add(guid);
        }

        guids = builder.MoveToImmutable();
        return true;
    }

    /// <summary>
    /// The value of a node that is a JSON value of type T (the form the model handlers read "$Type"
    /// and other plain properties in); false for a missing node or one of another shape.
    /// </summary>
    public static bool TryGetValue<T>(this JsonNode? node, out T value)
    {
        if (node is JsonValue jsonValue)
        {
            return jsonValue.TryGetValue(out value);
        }
        value = default!;
        return false;
    }

    /// <summary>
    /// A location sent as {"x", "y"}; Location.Empty when the node has another shape.
    /// </summary>
    public static Location ToLocation(this JsonNode node)
    {
        return TryParseLocation(node, out var location) ? location : Location.Empty;
    }

    /// <summary>
    /// Dimensions sent as {"width", "height"}, truncated to whole numbers like locations;
    /// 0 by 0 when the node has another shape.
    /// </summary>
    public static Dimensions ToDimensions(this JsonNode node)
    {
        if (node is JsonObject obj
            && obj["width"] is JsonValue width && width.TryGetValue<double>(out var widthValue)
            && obj["height"] is JsonValue height && height.TryGetValue<double>(out var heightValue))
        {
            return new Dimensions((int)widthValue, (int)heightValue);
        }
        return new Dimensions(0, 0);
    }

    /// <summary>
    /// Coordinates are truncated to whole numbers, as the browser may send fractions.
    /// </summary>
    public static bool TryParseLocation(JsonNode? node, out Location location)
    {
        location = Location.Empty;
        if (node is JsonObject obj
            && obj["x"] is JsonValue x && x.TryGetValue<double>(out var xValue)
            && obj["y"] is JsonValue y && y.TryGetValue<double>(out var yValue))
        {
            location = new Location((int)xValue, (int)yValue);
            return true;
        }

        return false;
    }
}
