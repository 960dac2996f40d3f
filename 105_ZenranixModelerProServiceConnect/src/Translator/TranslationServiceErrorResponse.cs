/*
 * Immutable positional record carrying only an error's detail text, compared by value.
 */
namespace Zenranix.Modeler.ProServiceConnector.Translator;

public record TranslationServiceErrorResponse(
    string Detail
);
