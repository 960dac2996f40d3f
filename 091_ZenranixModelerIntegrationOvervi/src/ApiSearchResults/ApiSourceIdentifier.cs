namespace Zenranix.Modeler.IntegrationOverview.ApiSearchResults
{
    /// <summary>
    /// Names an API source and the version of its interface, e.g. ("Catalog", "5.0.0"); equal
    /// identifiers name the same source, so it can key a dictionary.
    /// </summary>
    public sealed record ApiSourceIdentifier(string Name, string Version);
}
