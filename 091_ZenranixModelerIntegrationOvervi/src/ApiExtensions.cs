/*
 * Stores extra data on a Catalog Api object as JsonElement entries in its AdditionalProperties
 * dictionary, and reads some of it back. The setters serialize a value with System.Text.Json under
 * a fixed key. The getters look up the "application", "environment" and "links" entries and walk
 * into them with the JsonElementExtensions helpers, so a missing key, wrong JSON kind or absent
 * property yields null rather than an exception.
 */
using System.Text.Json;
using Zenranix.Modeler.DataHubConnector.CatalogNew;
using Zenranix.Modeler.IntegrationOverview.ApiSearchResults;

namespace Zenranix.Modeler.IntegrationOverview;

/// <summary>
/// API extension methods for interacting with fields that are not present in the Catalog DataContract.
/// </summary>
public static class ApiExtensions
{
    #region Data Setter

    public static void SetEnvironment(this Api @this, TextJsonSerializationBase value)
    {
        // Add is used, so by the IDictionary contract setting the same key twice on one Api throws
        // ArgumentException instead of overwriting. Only value.AdditionalProperties is stored, as
        // a JSON object.
        @this.AdditionalProperties.Add("environment", Serialize(value.AdditionalProperties));
    }

    public static void SetApplication(this Api @this, TextJsonSerializationBase value)
    {
        @this.AdditionalProperties.Add("application", Serialize(value.AdditionalProperties));
    }

    public static void SetLocation(this Api @this, string? value)
    {
        @this.AdditionalProperties.Add("location", Serialize(value));
    }

    public static void SetValidatedEntities(this Api @this, IEnumerable<string> value)
    {
        @this.AdditionalProperties.Add("validatedEntities", Serialize(value));
    }

    public static void SetIconBytes(this Api @this, byte[]? value)
    {
        // System.Text.Json writes a byte array as a base64 string and a null array as JSON null.
        @this.AdditionalProperties.Add("icon", Serialize(value));
    }

    public static void SetServiceVersion(this Api @this, TextJsonSerializationBase value)
    {
        @this.AdditionalProperties.Add("serviceVersion", Serialize(value.AdditionalProperties));
    }

    #endregion

    #region Data Getter

    /// <summary>
    /// Retrieve the UUID of the application.
    /// </summary>
    public static string? ApplicationUuid(this Api @this)
    {
        return @this.Application()?
            .GetPropertyOrDefault("uuid")?
            .GetStringOrDefault();
    }

    /// <summary>
    /// Retrieve the type of the environment.
    /// </summary>
    public static string? EnvironmentType(this Api @this)
    {
        return @this.Environment()?
            .GetPropertyOrDefault("type")?
            .GetStringOrDefault();
    }

    /// <summary>
    /// Returns the href of the link with relation 'Catalog', or null if not defined.
    /// </summary>
    public static string? CatalogUrl(this Api @this)
    {
        return @this.LinkHref("Catalog");
    }

    #endregion

    private static JsonElement Serialize<TValue>(TValue value)
    {
        return JsonSerializer.SerializeToElement(value);
    }

    private static JsonElement? Application(this Api @this)
    {
        return @this.AdditionalProperties.GetOrNull("application");
    }

    private static JsonElement? Environment(this Api @this)
    {
        return @this.AdditionalProperties.GetOrNull("environment");
    }

    private static JsonElement? Links(this Api @this)
    {
        return @this.AdditionalProperties.GetOrNull("links");
    }

    private static string? LinkHref(this Api @this, string rel)
    {
        // Trace with no matching link: FirstOrDefault returns a default JsonElement (ValueKind
        // Undefined), GetPropertyOrDefault on it catches the InvalidOperationException and gives
        // null, so the result is null. A "links" entry that is not an array also ends in null.
        return @this.Links()?
            .EnumerateArrayOrDefault()?
            .FirstOrDefault(v => v.GetPropertyOrDefault("rel")?.GetStringOrDefault() == rel)
            .GetPropertyOrDefault("href")?
            .GetStringOrDefault()!;
    }
}
