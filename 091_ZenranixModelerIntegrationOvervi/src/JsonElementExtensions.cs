/*
 * Null-returning wrappers around JsonElement accessors, so chains like
 * element.GetPropertyOrDefault("a")?.GetStringOrDefault() end in null instead of throwing when the
 * JSON has an unexpected shape. Each wrapper runs its accessor through WithDefault. WithDefault
 * turns InvalidOperationException, which JsonElement throws on a wrong ValueKind, into default.
 */
using System.Text.Json;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.IntegrationOverview;

public static class JsonElementExtensions
{
    #region JsonElement

    public static JsonElement? GetPropertyOrDefault(this JsonElement @this, string propertyName)
    {
        return @this.WithDefault(
            v => v.TryGetProperty(propertyName, out var value) ? value : (JsonElement?)null!);
    }

    #endregion

    #region IDictionary<string, JsonElement>

    public static JsonElement? GetOrNull(this IDictionary<string, JsonElement> @this, string propertyName)
    {
        var jsonElement = @this.GetOrDefault<string, JsonElement>(propertyName);

        // A default JsonElement reports ValueKind Undefined; that is mapped to null so callers can
        // chain with ?.
        return jsonElement.ValueKind == JsonValueKind.Undefined ? null : jsonElement;
    }

    #endregion

    #region JsonElement (String)

    public static string? GetStringOrDefault(this JsonElement @this)
    {
        return @this.WithDefault(v => v.GetString()!);
    }

    public static string? GetNonEmptyStringOrDefault(this JsonElement @this)
    {
        return @this.WithDefault(v => v.GetString().DefaultIfEmpty()!);
    }

    #endregion

    #region JsonElement (Boolean)

    public static bool? GetBooleanOrDefault(this JsonElement @this)
    {
        return @this.WithDefault(v => (bool?)v.GetBoolean());
    }

    #endregion

    #region JsonElement (Array)

    public static JsonElement.ArrayEnumerator? EnumerateArrayOrDefault(this JsonElement @this)
    {
        return @this.WithDefault(v => v.EnumerateArray());
    }

    #endregion

    private static T WithDefault<T>(this JsonElement @this, Func<JsonElement, T> action)
    {
        try
        {
            return action(@this);
        }
        catch (InvalidOperationException)
        {
            return default!;
        }
    }
}
