/*
 * Serves translations held in memory as JSON strings keyed by language. The namespace is ignored,
 * so every namespace of a language reads the same document.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;
using I18Next.Net.Backends;

namespace Zenranix.Modeler.WebUI.Translations.I18Next
{
    public class PackageBackend : JsonBackend
    {
        private IReadOnlyDictionary<string, string> translations;

        public PackageBackend(IReadOnlyDictionary<string, string> translations)
        {
            this.translations = translations;
        }

        protected override JsonObject? ReadJson(string language, string @namespace)
        {
            // A missing language or an empty string gives null, so LoadNamespaceAsync returns no
            // tree.
            if (this.FindTranslation(language) is { Length: > 0 } translationResource)
            {
                return ReadJson(translationResource);
            }

            return null;
        }

        /// <summary>
        /// Returns true only when the text parses to an object with at least one property.
        /// Malformed JSON, an array root or {} all give false.
        /// </summary>
        internal static bool IsValidTranslationResource(string translationResource)
        {
            JsonObject? jsonObject;
            try
            {
                jsonObject = ReadJson(translationResource);
            }
            catch (JsonException)
            {
                return false;
            }

            return jsonObject is { Count: > 0 };
        }

        private static JsonObject? ReadJson(string translationResource)
        {
            return JsonNode.Parse(translationResource) as JsonObject;
        }

        private string? FindTranslation(string language)
        {
            return this.translations.TryGetValue(language, out string translation) ? translation : null;
        }
    }
}
