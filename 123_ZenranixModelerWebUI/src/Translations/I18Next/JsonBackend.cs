/*
 * Builds an i18next translation tree from a JSON document. A subclass supplies the root object for
 * a language and namespace through ReadJson. LoadNamespaceAsync wraps it in a tree named after the
 * namespace, and PopulateTree flattens nested objects into dotted keys.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using I18Next.Net.Backends;
using I18Next.Net.TranslationTrees;

namespace Zenranix.Modeler.WebUI.Translations.I18Next
{
    public abstract class JsonBackend : ITranslationBackend
    {
        protected abstract JsonObject? ReadJson(string language, string @namespace);

        public Task<ITranslationTree?> LoadNamespaceAsync(string language, string @namespace)
        {
            // When there is no document for this language and namespace, the result is a null
            // tree. All work is synchronous, so results are returned as completed tasks.
            if (this.ReadJson(language, @namespace) is not { } rootNode)
            {
                return Task.FromResult<ITranslationTree?>(null);
            }

            DictionaryTranslationTree translationTree = new DictionaryTranslationTree(@namespace);
            PopulateTree(string.Empty, rootNode, translationTree);
            return Task.FromResult<ITranslationTree?>(translationTree);
        }

        private static void PopulateTree(string path, JsonObject rootNode, DictionaryTranslationTree translationTree)
        {
            if (rootNode == null)
            {
                return;
            }

            if (path != string.Empty)
            {
                // The dot is added only below the root, so {"menu":{"open":"Open"}} gives the key
                // "menu.open" with no leading dot.
                path += '.';
            }

            foreach (KeyValuePair<string, JsonNode?> jsonKeyValue in rootNode)
            {
                string keyPath = path + jsonKeyValue.Key;
                switch (jsonKeyValue.Value)
                {
                    case JsonObject jsonValue:
                        PopulateTree(keyPath, jsonValue, translationTree);
                        break;
                    // Arrays and null entries match no case and are dropped, as are values that
                    // can't be read as a string.
                    case JsonValue jsonValue:
                    {
                        if (jsonValue.TryGetValue(out string translation))
                        {
                            translationTree.AddValue(keyPath, translation);
                        }

                        break;
                    }
                }
            }
        }
    }
}
