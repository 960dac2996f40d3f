/*
 * Extension methods that read optional fields from an Api's AdditionalProperties JSON: application
 * owners and uuid, environment type, links, tags, entities, actions, location, icon and validated
 * entity names. The private helpers Application, Environment and Links fetch the shared
 * sub-objects that the public methods drill into. The lookups chain ?. operators, so a missing key
 * ends the chain in null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Zenranix.Modeler.IntegrationOverview;
using Zenranix.Modeler.IntegrationOverview.ApiSearchResults;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.ODataServices.Consume;

using JsonElement = System.Text.Json.JsonElement;

public static class ApiExtensions
{
    /// <summary>
    /// Prefers the technical owner's non-empty name and falls back to the business owner's. The
    /// result is null when neither has one.
    /// </summary>
    public static string? Contact(this Api @this)
    {
        var technicalOwner = @this.TechnicalOwner();
        var technicalName = technicalOwner?.GetPropertyOrDefault("name")?.GetNonEmptyStringOrDefault();

        if (technicalName == null)
        {
            var businessOwner = @this.BusinessOwner();
            var businessName = businessOwner?.GetPropertyOrDefault("name")?.GetNonEmptyStringOrDefault();

            return businessName;
        }

        return technicalName;
    }

    private static JsonElement? BusinessOwner(this Api @this)
    {
        return @this.Application()?.GetPropertyOrDefault("businessOwner");
    }

    private static JsonElement? TechnicalOwner(this Api @this)
    {
        return @this.Application()?.GetPropertyOrDefault("technicalOwner");
    }

    public static string? ApplicationUuid(this Api @this)
    {
        return @this.Application()?.GetPropertyOrDefault("uuid")?.GetStringOrDefault();
    }

    private static JsonElement? Application(this Api @this)
    {
        return @this.AdditionalProperties.GetOrNull("application");
    }

    public static string? EnvironmentType(this Api @this)
    {
        return @this.Environment()?.GetPropertyOrDefault("type")?.GetStringOrDefault();
    }

    private static JsonElement? Environment(this Api @this)
    {
        return @this.AdditionalProperties.GetOrNull("environment");
    }

    private static JsonElement? Links(this Api @this)
    {
        return @this.AdditionalProperties.GetOrNull("links");
    }

    /// <summary>
    /// Takes the first "links" entry whose "rel" equals rel by exact, case-sensitive comparison and
    /// reads its "href".
    /// </summary>
    private static string? LinkHref(this Api @this, string rel)
    {
        return @this.Links()
            ?.EnumerateArrayOrDefault()
            ?.FirstOrDefault(v => v.GetPropertyOrDefault("rel")?.GetStringOrDefault() == rel)
            .GetPropertyOrDefault("href")?.GetStringOrDefault();
    }

    /// <summary>
    /// The catalog page link is the entry with rel "Catalog".
    /// </summary>
    public static string? ViewInCatalogUrl(this Api @this)
    {
        return @this.LinkHref("Catalog");
    }

    /// <summary>
    /// The endpoint is the entry with rel "Self".
    /// </summary>
    public static string? GetEndpointUri(this Api @this)
    {
        return @this.LinkHref("Self");
    }

    /// <summary>
    /// Each tag entry is an object whose "name" is taken. Entries without a string name are
    /// dropped, and a missing "tags" property gives an empty array.
    /// </summary>
    public static IEnumerable<string> Tags(this Api @this)
    {
        var tags = @this.AdditionalProperties.GetOrNull("tags")
            ?.EnumerateArrayOrDefault()
            ?.Select(element => element.GetPropertyOrDefault("name")?.GetStringOrDefault())
            .WhereNotNull();
        return tags ?? Array.Empty<string>();

    }



    /// <summary>
    /// Entries for which EntityApiElement.Create returns null are dropped, and a missing "entities"
    /// property gives an empty array.
    /// </summary>
    public static IEnumerable<EntityApiElement> Entities(this Api @this)
    {
        var tags = @this.AdditionalProperties.GetOrNull("entities")
            ?.EnumerateArrayOrDefault()
            ?.Select(EntityApiElement.Create)
            .WhereNotNull();

        return tags ?? Array.Empty<EntityApiElement>();
    }

    /// <summary>
    /// Filtered the same way as Entities, using ActionApiElement.Create.
    /// </summary>
    public static IEnumerable<ActionApiElement> Actions(this Api @this)
    {
        var tags = @this.AdditionalProperties.GetOrNull("actions")
            ?.EnumerateArrayOrDefault()
            ?.Select(ActionApiElement.Create)
            .WhereNotNull();

        return tags ?? Array.Empty<ActionApiElement>();
    }


    public static string? Location(this Api @this)
    {
        // A blank location is treated the same as an absent one.
        return @this.AdditionalProperties.GetOrNull("location")?.GetNonEmptyStringOrDefault();
    }

    /// <summary>
    /// "icon" holds base64 text. GetBytesFromBase64 throws if the value is not a string or not
    /// valid base64.
    /// </summary>
    public static byte[]? IconBytes(this Api @this)
    {
        return @this.AdditionalProperties.GetOrNull("icon")?.GetBytesFromBase64();
    }

    /// <summary>
    /// Unlike Tags, this returns null rather than an empty sequence when the property is absent.
    /// Blank names are dropped.
    /// </summary>
    public static IEnumerable<string>? ValidatedEntities(this Api @this)
    {
        return @this.AdditionalProperties.GetOrNull("validatedEntities")
            ?.EnumerateArrayOrDefault()
            ?.Select(e => e.GetNonEmptyStringOrDefault())
            .WhereNotNull();
    }
}
