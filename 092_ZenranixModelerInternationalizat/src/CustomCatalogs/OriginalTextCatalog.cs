/*
 * A translation catalog that ignores context, plural id and count and returns the lookup id
 * unchanged.
 */
namespace Zenranix.Modeler.Internationalization.CustomCatalogs;

internal class OriginalTextCatalog : ITranslationCatalog
{
    public string GetTranslation(string id, string? contextId = null, string? pluralId = null, int? count = null)
    {
        return id;
    }
}
