using Zenranix.Modeler.DataHubConnector.CatalogNew;

namespace Zenranix.Modeler.IntegrationOverview;

public static class TextJsonSerializationBaseExtensions
{
    /// <summary>
    /// Returns the href of the link with relation 'Self', or null if not defined.
    /// </summary>
    public static string? GetSelfUri(this TextJsonSerializationBase @this)
    {
        // Same lookup as the private LinkHref on Api, fixed to the "Self" relation; a missing
        // links field, a non-array value or no matching link all give null.
        return @this.AdditionalProperties.GetOrNull("links")?
            .EnumerateArrayOrDefault()?
            .FirstOrDefault(v => v.GetPropertyOrDefault("rel")?.GetStringOrDefault() == "Self")
            .GetPropertyOrDefault("href")?
            .GetStringOrDefault()!;
    }
}
