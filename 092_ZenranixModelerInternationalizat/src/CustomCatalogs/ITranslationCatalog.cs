/*
 * Defines a lookup contract that resolves a message id to translated text, optionally using a
 * context and a plural count.
 */
namespace Zenranix.Modeler.Internationalization.CustomCatalogs;

public interface ITranslationCatalog
{
    string GetTranslation(string id, string? contextId = null, string? pluralId = null, int? count = null);
}
