/*
 * Supported-languages list from the translator; the connector sorts it by Name and copies Code and
 * Name.
 */
namespace Zenranix.Modeler.ProServiceConnector.Translator
{
    internal class GetSupportedLanguagesResponse
    {
        public LanguageResponse[] Languages { get; set; }

        public class LanguageResponse
        {
            public string Code { get; set; }

            public string Name { get; set; }
        }
    }
}
