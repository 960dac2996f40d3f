/*
 * Translated texts from the translate-text endpoint, each paired with an ObjectId; both fields are
 * copied into Translation objects.
 */
namespace Zenranix.Modeler.ProServiceConnector.Translator
{
    internal class GetTranslationsResponse
    {
        public TranslationResponse[] Translations { get; set; }

        public class TranslationResponse
        {
            public string ObjectId { get; set; }

            public string Text { get; set; }
        }
    }
}
